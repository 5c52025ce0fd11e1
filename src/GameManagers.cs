/*
 * Gives every script static access to the scene's manager components. In Awake, getManagers looks
 * up fixed paths under the root GameAdmin object and caches each component in a private static
 * field, which the static properties expose. In Start, the four inspector-assigned references are
 * copied into public statics. Because Awake runs before Start for scene objects, other scripts can
 * use Input, Sound, Scene and the rest from their own Start, but PlayerList, BoardList, CardMng
 * and BoardPhotonMng are set only after this object's Start. A lookup that finds nothing leaves
 * the static's earlier value untouched.
 */
using UnityEngine;

//===========================
// ゲームの管理クラス
//
// 主に各種シーンの管理を担当
// 権限としては全てを制御し、
// ほぼ他のスクリプトに左右されないものとする。
//===========================
public class GameManagers : MonoBehaviour
{
	// 管理系の staticを定義
	private static GameAdmin AdminComponent;		// ゲーム全体の時間管理を担う

	private static InputManager InputComponent;		// key_mouse入力を担う

	private static SoundManager SoundComponent;		// ゲーム全体の処理の流れを管理し各部を制御

	private static SceneManager SceneComponent;		// シーン全体の管理（BGなど）を担う

	private static MenuManager menuComponent;		// システムメニューを担う

	private static ValueManager ValueComponent;		// 値管理を担う

	private static ModeManager GameModeComponent;		// ネットゲームのモードを管理

	private static MoveManager MoveComponent;		// camera管理を担う

	private static SaveLoad SaveComponent;			// SaveLoadを管理担う
    /// <summary>
    /// This field is public, so it can be read or replaced either directly or through the Chat
    /// property below; both reach the same value.
    /// </summary>
    public static ChatSystem chatComponent;
	
	// プレイヤー情報群
	public static PlayerListManager PlayerList;
	/// <summary>
	/// This is set in the inspector, and Start copies it into the static PlayerList above; the same
	/// pairing applies to the board, card and Photon managers.
	/// </summary>
	public PlayerListManager playerList;

	public static BoardManager BoardList;
	public BoardManager boardList;

	public static CardManager CardMng;
	public CardManager cardMng;

	public static BoardPhotonManager BoardPhotonMng;
	public BoardPhotonManager boardPhotonMng;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// シーン開始時の事前準備はここで管理

		getManagers();		// 管理クラスの取得
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// These are copied in Start rather than Awake, so a script reading these statics from its
		// own Awake may see values not yet assigned for this scene.
		PlayerList = playerList;
		BoardList = boardList;
		CardMng = cardMng;
		BoardPhotonMng = boardPhotonMng;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{		
	}

	// プロパティ
	public static InputManager Input {
		get { return InputComponent; }
		set { InputComponent = value; }
	}

	public static ValueManager Value {
		get { return ValueComponent; }
		set { ValueComponent = value; }
	}

	public static ModeManager Mode {
		get { return GameModeComponent; }
		set { GameModeComponent = value; }
	}

	public static MoveManager Move {
		get { return MoveComponent; }
		set { MoveComponent = value; }
	}

	public static SoundManager Sound {
		get { return SoundComponent; }
		set { SoundComponent = value; }
	}

	public static GameAdmin Admin {
		get { return AdminComponent; }
		set { AdminComponent = value; }
	}

	public static SceneManager Scene {
		get { return SceneComponent; }
		set { SceneComponent = value; }
	}

	public static SaveLoad Save {
		get { return SaveComponent; }
		set { SaveComponent = value; }
	}

	public static MenuManager menu{
		get { return menuComponent; }
		set { menuComponent = value; }
	}

    public static ChatSystem Chat
    {
        get { return chatComponent; }
        set { chatComponent = value; }
    }
	// 非パブリックメソッド
	#region 管理クラスの取得

	/// <summary>
	/// Gets the managers.
	/// </summary>
	private void getManagers()
	{
		// buf_end holds the child name, used both in the lookup path and in the not-found message.
		string buf_end = string.Empty;

		// The leading slash makes Find match only a top-level object named GameAdmin, and Find
		// skips inactive objects; unlike the children, GameAdmin prints no message when it is
		// missing.
		GameObject objAdmin = GameObject.Find("/GameAdmin");
		if( objAdmin )
		{
			AdminComponent = objAdmin.GetComponent<GameAdmin>();
		}

		buf_end = "InputManager";
		GameObject objInput = GameObject.Find("/GameAdmin/" + buf_end);
		if( objInput )
		{
			InputComponent = objInput.GetComponent<InputManager>();
		}
		if( !InputComponent )	print( buf_end + "が存在しません。" );

		buf_end = "SoundManager";
		GameObject objSound = GameObject.Find("/GameAdmin/" + buf_end);
		if( objSound )
		{
			SoundComponent = objSound.GetComponent<SoundManager>();
		}
		if( !SoundComponent )	print( buf_end + "が存在しません。" );

		buf_end = "SceneManager";
		GameObject objScene = GameObject.Find("/GameAdmin/" + buf_end);
		if( objScene )
		{
			SceneComponent = objScene.GetComponent<SceneManager>();
		}
		if( !SceneComponent )	print( buf_end + "が存在しません。" );

		buf_end = "MenuManager";
		GameObject objMenu = GameObject.Find("/GameAdmin/" + buf_end);
		if( objMenu )
		{
			menuComponent = objMenu.GetComponent<MenuManager>();
		}
		if( !menuComponent )	print( buf_end + "が存在しません。" );

		buf_end = "ValueManager";
		GameObject objValue = GameObject.Find("/GameAdmin/" + buf_end);
		if( objValue )
		{
			// ValueManager, ModeManager and MoveManager are all read from the same ValueManager
			// object, so each of the three messages below prints that one name.
			ValueComponent = objValue.GetComponent<ValueManager>();
			GameModeComponent = objValue.GetComponent<ModeManager>();
			MoveComponent = objValue.GetComponent<MoveManager>();
		}
		if( !ValueComponent )	print( buf_end + "が存在しません。" );
		if( !GameModeComponent )	print( buf_end + "が存在しません。" );
		if( !MoveComponent )	print( buf_end + "が存在しません。" );

        // Chat is found under the object name ChatSystem_Box, not under its component's name.
        buf_end = "ChatSystem_Box";
		GameObject objChat = GameObject.Find("/GameAdmin/" + buf_end);
		if( objChat )
		{
            chatComponent = objChat.GetComponent<ChatSystem>();
		}
		if( !chatComponent )	print( buf_end + "が存在しません。" );
	}
	#endregion

}
