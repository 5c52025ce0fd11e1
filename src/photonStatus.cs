/*
 * Refreshes a network status panel every frame. StatusUpdate starts from placeholder strings and,
 * when PhotonNetwork.room is set, fills in the room name, player limit, player count and up to two
 * player names. TextUpdate then writes these and the detailed connection state into the Text on
 * each configured object. ChangeName only reads and logs the input box text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class photonStatus : Photon.MonoBehaviour {
	private enum enDRAWTEXTS {
		roomName = 0,
		maxPlayer,
		nowPlayer,
		player1,
		player2,
	};

	[System.Serializable]
	public struct stTEXT_OBJECTS{
		[Tooltip ("説明文")]
		[SerializeField]
		public GameObject netStatus;
		public GameObject roomName;
		public GameObject nowHuman;
		public GameObject maxHuman;
		public GameObject player1Name;
		public GameObject player2Name;
	}
	public InputField inputbox;
	public stTEXT_OBJECTS drawTexts;//表示先テキスト

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		StatusUpdate ();
	}

	public void ChangeName()
	{
		Debug.Log ("リネーム処理" + this.name);

		if (inputbox) {
			string newName = inputbox.text;
			Debug.Log("name" + newName);
			if( newName == string.Empty){
				return;
			}
			Debug.Log ("名前変更→" + newName);
		} else {
			Debug.Log ("inputboxが存在しません。");
		}
	}

	public bool StatusUpdate(){
		bool bIsSucceed = false;

		// Six slots for five enum indexes, so the last slot is never read; a room with one player
		// keeps (none) in the player2 slot.
		string[] drawString = new string[6] { "(none1)", "-", "-", "(none)", "(none)", "(none)" };
		if (PhotonNetwork.room != null) {
			drawString [(int)enDRAWTEXTS.roomName] = PhotonNetwork.room.name;
			drawString [(int)enDRAWTEXTS.maxPlayer] = PhotonNetwork.room.maxPlayers.ToString ();
			drawString [(int)enDRAWTEXTS.nowPlayer] = PhotonNetwork.room.playerCount.ToString ();
			if (PhotonNetwork.room.playerCount >= 1) {
				// playerList is read only up to the room's playerCount, so index 1 is touched only
				// with two or more players.
				drawString [(int)enDRAWTEXTS.player1] = PhotonNetwork.playerList [0].name;
			}
			if (PhotonNetwork.room.playerCount >= 2) {
				drawString [(int)enDRAWTEXTS.player2] = PhotonNetwork.playerList [1].name;
			}
		}
		TextUpdate (drawTexts.netStatus, PhotonNetwork.connectionStateDetailed.ToString ());
		TextUpdate (drawTexts.roomName, drawString [(int)enDRAWTEXTS.roomName]);
		TextUpdate (drawTexts.maxHuman, drawString [(int)enDRAWTEXTS.maxPlayer]);
		TextUpdate (drawTexts.nowHuman, drawString [(int)enDRAWTEXTS.nowPlayer]);
		TextUpdate (drawTexts.player1Name, drawString [(int)enDRAWTEXTS.player1]);
		TextUpdate (drawTexts.player2Name, drawString [(int)enDRAWTEXTS.player2]);
		return (bIsSucceed);
	}
	/// <summary>
	/// Returns true only after writing the text. A missing object or Text logs a warning and
	/// returns false, so one unassigned field does not stop the others.
	/// </summary>
	bool TextUpdate(GameObject text_obj, string value){
		bool bSuccess = false;
		if(text_obj){
			Text text_ui = text_obj.GetComponent<Text>();
			if(text_ui){
				text_ui.text = value;
				bSuccess = true;
			}else{
				Debug.LogWarning("指定のオブジェクトにtextが見つかりません。");
			}
			
		}else{
			Debug.LogWarning("指定のオブジェクトが見つかりません");
		}
		
		return(bSuccess);
	}
	
}
