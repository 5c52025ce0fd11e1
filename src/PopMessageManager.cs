/*
 * Shows timed pop-up messages as GridAdmin cells and counts each one down per frame. AddMessage
 * takes a new cell, fills its PopMsgInfo parts with text and an icon character, and keeps the cell
 * and its lifetime in drawInfo_mst. CheckLifeTime, run from Update, shrinks positive lifetimes,
 * drives each cell's watch image fill and deletes cells that run out; DeleteMessage clears every
 * cell and record.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class PopMessageManager : GridAdmin
{
	[System.Serializable]
	public struct stICON_SE
	{
		public AudioClip	noneSe ;
		public AudioClip	informationSe ;
		public AudioClip	questionSe ;
		public AudioClip	criticalSe ;
		public AudioClip	waitSe ;
	}
	public enum enICON_MESSAGE
	{
		none, information, question, critical, wait
	}

	/// <summary>
	/// Stored by value in the list, so a changed copy must be written back by index, as
	/// CheckLifeTime does.
	/// </summary>
	public struct stDRAW_INFO
	{
		public Transform	trans ;
		public Image		watchImg ;
		public float		lifeTime ;
		public float		startTime ;
	}

	public stICON_SE messageSe ;

	private List <stDRAW_INFO>	drawInfo_mst ;

	// Use this for initialization
	void Start ()
	{
		DefaultGrid () ;

		drawInfo_mst = new List <stDRAW_INFO>() ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Editor-only test keys: E adds an information message lasting 0.1 to 9.9 seconds, and R
		// clears all messages.
		if ( Application.platform == RuntimePlatform.WindowsEditor
			&& Input.GetKeyDown ( KeyCode.E ) )
		{
			Debug.Log ( "[debug]E キーを押下した" ) ;

			GameManagers.menu.Message.AddMessage ( "わっほーい", PopMessageManager.enICON_MESSAGE.information, Random.Range ( 0.1f, 9.9f ) ) ;
		}
		if ( Application.platform == RuntimePlatform.WindowsEditor
			&& Input.GetKeyDown ( KeyCode.R ) )
		{
			Debug.Log ( "[debug]R キーを押下した" ) ;
			DeleteMessage () ;
		}

		CheckLifeTime () ;
	}

	/// <summary>
	/// 格納しているメッセージの寿命を確認する処理
	/// なくなっていた場合削除する。
	/// </summary>
	public void CheckLifeTime ()
	{
		for ( int i = 0; i < drawInfo_mst.Count; i++ )
		{
			stDRAW_INFO currentData = drawInfo_mst [i] ;

			// Lifetimes of zero or less, such as the default -1 from AddMessage, never count down,
			// so such a message stays until DeleteMessage.
			if ( currentData.lifeTime > 0.0f )
			{
				currentData.lifeTime -= Time.deltaTime ;

				if ( currentData.lifeTime <= 0.0f )
				{
					DeleteGrid ( currentData.trans ) ;
					drawInfo_mst.RemoveAt ( i ) ;
				}
				else
				{
					drawInfo_mst [i] = currentData ;
				}

				if ( currentData.watchImg )
				{
					//　生存時間 / Image.fillAmount
					float rate = ( currentData.lifeTime / currentData.startTime ) ;

					currentData.watchImg.fillAmount = rate ;
				}

			} // lifeTime > 0
		}
	}

	/// <summary>
	/// メッセージを追加する処理
	/// </summary>
	/// <param name="message">メッセージ内容</param>
	/// <param name="icon">表示するアイコン</param>
	/// <param name="life_time">メッセージの表示時間</param>
	public void AddMessage (
		string message,
		enICON_MESSAGE icon = enICON_MESSAGE.information,
		float life_time = -1.0f )
	{
		stDRAW_INFO currentData ;
		currentData = new stDRAW_INFO () ;

		Transform currentTrans = AddGrid () ;

		// AddGrid returns null when no cell can be added, and then nothing is recorded.
		if ( currentTrans == null )
		{
			Debug.Log ( "AddMessage - メッセージの数が上限に達しました.処理を中断します." ) ;
			return ;
		}

		currentData.trans = currentTrans ;
		currentData.startTime = currentData.lifeTime = life_time ;

		PopMsgInfo parts = currentData.trans.GetComponent <PopMsgInfo> () ;
		if ( parts )
		{
			parts.messageTxt.text = message ;

			switch ( icon )
			{
			case PopMessageManager.enICON_MESSAGE.information:
				parts.messageIconTxt.text = "！" ;
				break ;
			case PopMessageManager.enICON_MESSAGE.question:
				parts.messageIconTxt.text = "？" ;
				break ;

			default:
				parts.messageIconTxt.text = string.Empty ;
				break ;
			}

			currentData.watchImg = parts.watchImg ;
		}


		//　メッセージ用
		drawInfo_mst.Add ( currentData ) ;

		Debug.Log ( "AddMessage - end / " + message + " / " + icon + " / " + life_time ) ;
	}

	public void DeleteMessage ()
	{
		DeleteGrid () ;
		drawInfo_mst.Clear () ;
	}
}
