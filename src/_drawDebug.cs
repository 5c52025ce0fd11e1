/*
 * A debug overlay that shows the scene name, FPS and game-mode state, and builds two rows of
 * buttons that open or close each menu box. Start creates one DrawAddBox per entry in
 * GameManagers.menu.objBox for each row, passing the entry's index as an enMenu value; the add row
 * opens boxes and the delete row closes them. Update counts frames and refreshes the texts once
 * per updateInterval, and hovering a button shows its prefab name in a shared tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// One debug button: id is the enMenu index, flg chooses opening over closing, and a negative id
/// closes every box.
/// </summary>
public class DrawAddBox : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public int id ;
	public string name ;
	public Text textobj ;

	public _drawDebug drawDebug ;

	public bool flg ;

	void Start ()
	{
		textobj.text = id.ToString() ;
	}

	void Update ()
	{
	
	}

	public void PushAddBox ()
	{
		if ( flg )
		{
			GameManagers.menu.AddBox ( (MenuManager.enMenu) id, false ) ;
		}
		else
		{
			if ( id < 0 )
			{
				GameManagers.menu.DeleteBoxis () ;
			}
			else
			{
				GameManagers.menu.DeleteBox ( (MenuManager.enMenu) id ) ;
			}
		}
	}

	public void OnPointerEnter (PointerEventData eventData )
	{
		drawDebug.tipsUpdate ( name ) ;
	}
	
	public void OnPointerExit (PointerEventData eventData )
	{
		drawDebug.tipsEnable ( ) ;
	}
}

public class _drawDebug : MonoBehaviour
{
	[System.Serializable]
	public struct stMODE
	{
		public Text sceneValue ;
		public Text FPSValue ;
		public Text gameModeValue ;
		public Text gameTimeValue ;
		public Text nextModeValue ;
		public Text nextTimeValue ;
	}
	
	[System.Serializable]
	public struct stADD_BOX
	{
		public GameObject prefab ;
		public GameObject contents ;
	}

	[System.Serializable]
	public struct stTIPS
	{
		public GameObject box ;
		public Text text ;

		public Vector2 pos ;

		public Vector2 drawPos
		{
			get
			{
				return pos ;
			}
			
			set
			{
				pos = value ;
				box.transform.position = (Vector3) pos ;
			}
		}
	}

	public stMODE gameModes ;

	public stADD_BOX addBoxContents ;
	public stADD_BOX delBoxContents ;

	public stTIPS tips ;

	private float updateTime ;
	private float oldTime ;
	public float updateInterval = 1.0F ;

	void Start ()
	{
		oldTime = Time.realtimeSinceStartup ;

		// Outside debug builds the object is deactivated, but the rest of Start still runs and
		// builds the buttons.
		if ( ! Debug.isDebugBuild )
		{
			//　GameObjectを一蹴
			this.gameObject.SetActive ( false ) ;
		}

		SetDrawAddBoxis ( addBoxContents, true ) ;
		SetDrawAddBoxis ( delBoxContents, false ) ;

	}

	void Update ()
	{

		DrawModes () ;

		//　フレームをカウント
		frameFPS++ ;
	}

	/// <summary>
	/// デバッグモードに切り替わってる時だけ実行する
	///			シーンの名前
	///			FPS値
	///			ゲーム内モード
	///			ゲーム内経過時間
	/// </summary>
	private void DrawModes ()
	{
		// This counts down from updateInterval, and updateTime starts at zero, so the first frame
		// refreshes at once.
		updateTime -= Time.deltaTime ;

		//　更新の経過時間まだの場合、返して抜ける
		if ( updateTime > 0 )
		{
			return ;
		}

		updateTime = updateInterval ;

		TextUpdate ( gameModes.sceneValue, Application.loadedLevelName ) ;
		TextUpdate ( gameModes.gameModeValue, GameManagers.Mode.GameMode ) ;
		// Reading GetFPS resets the frame count and the timer, so the FPS covers the time since
		// the previous refresh; for example, 60 frames over 1.0 second gives 60.
		TextUpdate ( gameModes.FPSValue, GetFPS ) ;
		TextUpdate ( gameModes.gameTimeValue, GameManagers.Mode.timeChanged ) ;

		TextUpdate ( gameModes.nextModeValue, GameManagers.Mode.nextMode ) ;
		TextUpdate ( gameModes.nextTimeValue, GameManagers.Mode.timeNext ) ;
	}

	/// <summary>
	/// テキストを更新します
	/// </summary>
	/// <param name="text">更新するテキスト</param>
	/// <param name="value">更新する内容</param>
	private void TextUpdate ( Text text, object value )
	{
		if ( text )
		{
			// The value is converted with ToString, so enum values show their member names.
			text.text = value.ToString () ;
		}
		else
		{
			Debug.Log ( "TextUpdate - textが見つかりませんでした。" ) ;
		}
	}

	#region FPS計算する処理達

	private int frameFPS
	{
		get ;
		set ;
	}

	private float GetFPS
	{
		get
		{
			//　経過時間との差分
			float interval = Time.realtimeSinceStartup - oldTime ;

			//　フレームの数 / 経過時間
			float fps = frameFPS / interval ;

			//　フレームを初期化
			frameFPS = 0 ;

			//　経過時間を初期化
			oldTime = Time.realtimeSinceStartup ;

			return fps ;

		}
	}

	#endregion

	private void SetDrawAddBoxis ( stADD_BOX box, bool flg )
	{
		int cnt = 0 ;
		foreach ( GameObject objBoxis in GameManagers.menu.objBox )
		{
			// cnt matches the entry's position in objBox and is cast to enMenu when the button is
			// pressed, so that array must follow the enum's order.
			GameObject currentObject = Instantiate ( box.prefab, Vector3.zero, Quaternion.identity ) as GameObject ;
			currentObject.transform.SetParent ( box.contents.transform ) ;
			currentObject.transform.localPosition = Vector3.zero ;

			DrawAddBox setBox = currentObject.GetComponent <DrawAddBox> () ;
			if ( setBox )
			{
				//　列挙型の大文字を変数に入れる
				setBox.id = cnt ;
				setBox.drawDebug = this ;

				if ( objBoxis )
				{
					//　プレハブの名前を変数に入れる
					setBox.name = objBoxis.name ;
					setBox.flg = flg ;
				}
				else
				{
					//　ボタンを使用不可にする
					setBox.name = "(none)" ;
					// Empty entries keep flg at false and get a disabled button.
					currentObject.GetComponent <Button> ().interactable = false ;
				}
			}
			else
			{
				Debug.LogWarning ( "script[DrawAddBox]が存在しません。" ) ;
			}

			cnt++ ;
		}
	}

	public void tipsUpdate ( string update_text )
	{
		tips.box.SetActive ( true ) ;
		// The tooltip goes to the pointer's screen position; the drawPos setter also moves the
		// box.
		tips.drawPos = (Vector2) Input.mousePosition ;

		tips.text.text = update_text ;
	}

	public void tipsEnable ()
	{
		tips.box.SetActive ( false ) ;
	}
}
