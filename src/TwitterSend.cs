/*
 * Builds a tweet intent address from a fixed message and opens it in a browser. When the Photon
 * client has joined a room with at least two players, the player count is appended to the text.
 * The text is URL-escaped before it becomes the text parameter. The web player build opens the
 * address in a new window through JavaScript, and other platforms use Application.OpenURL.
 */
using UnityEngine;

public class TwitterSend : Photon.MonoBehaviour
{

	public TwitterSend ()
	{

	}

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// ツイッター送信-最終
	/// </summary>
	public void GP_TwitterSend ()
	{
		string twText = "　【#no35だんごおやじ】 遊び相手、募集中です！" ;

		if ( PhotonNetwork.connectionStateDetailed == PeerState.Joined )
		{
			//入室してる時のみ、人数計算
			int playsCount = PhotonNetwork.room.playerCount;

			//人数カウントが2以上の時のみ、人数を入力
			if ( playsCount >= 2 )
			{
				twText = twText + "現在 " + playsCount + " 人で遊んでいます。" ;
			}
		}

		twText = twText + " ／ だんごおやじ - http://games.example/contents/dango/ #フリゲ展" ;

		string str = "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL ( twText ) ;

		if ( Application.platform == RuntimePlatform.WindowsPlayer )
		{
			Application.OpenURL ( str ) ;
		}
				
		else if ( Application.platform == RuntimePlatform.WindowsWebPlayer )
		{
			Application.ExternalEval ( "window.open('" + str + "', '_blank')" ) ;
		}
		else
		{
			Application.OpenURL ( str ) ;
		}

	}

	/// <summary>
	/// ツイッター送信-注意事項
	/// </summary>
	public void GP_OpenTwitterInfo ()
	{
		GameManagers.menu.AddBox ( MenuManager.enMenu.popupTwitterSendInfo, true ) ;
	}
}
