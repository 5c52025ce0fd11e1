/*
 * Shows a tooltip cell from GridAdmin while the pointer is over this UI element. Entering adds a
 * cell, writes tipsMessage into its TipsTask and shifts its RectTransform, and leaving deletes
 * every cell. AddGrid may return null, and in that case nothing is drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TipsMessage : GridAdmin, IPointerEnterHandler, IPointerExitHandler
{
	public struct stTIPS
	{
		public Text tipsTxt ;
	}

	public string tipsMessage ;
	public Vector2 offsetPos ;
	public Text	tipsTxt ;

	void Start ()
	{
		DefaultGrid () ;
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// 選択状態になったときに描画処理
	/// </summary>
	/// <param name="eventData">Data.</param>
	public void OnPointerEnter ( PointerEventData eventData )
	{
		//　選択している場合、ツールチップを表示します

		Debug.Log ( "TipsMessage_OnEnter - begin" ) ;
		
		Transform currentTrans = AddGrid () ;

		if ( currentTrans )
		{
			TipsTask parts = currentTrans.GetComponent <TipsTask> () ;
			if ( parts )
			{
				parts.messageTxt.text = tipsMessage ;
			}

			Debug.Log ( "マウス：" + (Vector2) Input.mousePosition ) ;
			Debug.Log ( "トランス" + (Vector2) currentTrans.transform.position ) ;
			Debug.Log ( "計算後" + ( (Vector2)Input.mousePosition - (Vector2)currentTrans.transform.position ) ) ;
			Debug.Log ( "変更前：" + currentTrans.GetComponent<RectTransform>().offsetMin ) ;

			// Only offsetMax changes, so offsetPos moves the cell's top-right corner and not the
			// whole rectangle; the logs around this line report offsetMin, which this line leaves
			// unchanged.
			currentTrans.GetComponent <RectTransform> ().offsetMax += offsetPos ;
			Debug.Log ( "変更後：" + currentTrans.GetComponent<RectTransform>().offsetMin ) ;

		}

		Debug.Log ( "TipsMessage_OnEnter - end" ) ;
	}
	
	/// <summary>
	/// 非選択状態になったときの描画処理
	/// </summary>
	/// <param name="eventData">Data.</param>
	public void OnPointerExit ( PointerEventData eventData )
	{
		
		Debug.Log ( "TipsMessage_Deselect - begin" ) ;

		DeleteGrid () ;

		Debug.Log ( "TipsMessage_Deselect - end" ) ;
	}
}
