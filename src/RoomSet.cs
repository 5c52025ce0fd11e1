/*
 * Shows one Photon room as a lobby row and starts joining or creating rooms. When
 * isDefaultDrawRoomInfo is set, Start copies the room at roomId from PhotonNetwork.GetRoomList
 * into roomInfo. It then writes that room's name, count, status and join label into the Text under
 * each display Transform. PushInRoom joins by room name through PhotonManager, and PushCreateRoom
 * spawns the init-room prefab with the lobby options before asking PhotonManager to create the
 * room.
 */
using UnityEngine;
using UnityEngine.UI;

//Photonのサーバーにある部屋情報を反映する
public class RoomSet : MonoBehaviour
{
	/// <summary>
	///  @param[in] 部屋情報 
	/// </summary>
	public struct stROOM_INFO {
		public string name{ get; set; }
		public int maxPlayers{ get; set; }
		public int playerCount{ get; set; }
		public bool isOpen{ get; set; }
	}
	/// <summary>
	/// Inspector-set lobby inputs: texts holding the player limit and three numeric options, plus
	/// the prefab that carries those options into the new room.
	/// </summary>
	[System.Serializable]
	public struct stLOBBYOPTION {
		public Text		ninzuuText;
		public Text		dangoCountText;
		public Text		addDangosText;
		public Text		addEnemysText;
		public GameObject	prefabInitRoom;
	}
	
	//tag
	private UnityEngine.UI.Text CheckChildText (Transform parentTrans){

		if (parentTrans == null){Debug.LogWarning("parentTrans が指定されていません。");}

		// Scans direct children in order and stops at the first tagged one: a text_ui child gives
		// its own Text, and a button_ui child gives the Text on its first child.
		foreach (Transform child in parentTrans) {

			if (child.tag == "text_ui") {
				return child.GetComponent<UnityEngine.UI.Text> ();
			} else if (child.tag == "button_ui") {
				Transform grand_child = child.GetChild (0).transform;
				return grand_child.GetComponent<UnityEngine.UI.Text> ();
			}
		}
		Debug.LogWarning ("textコンポーネントが見つかりませんでした。");
		return null;
	}
	private UnityEngine.UI.Button GetChildButton (Transform parentTrans){
		
		if (parentTrans == null){Debug.LogWarning("parentTrans が指定されていません。");}
		
		foreach (Transform child in parentTrans) {
			
			if (child.tag == "button_ui") {
				return child.GetComponent<UnityEngine.UI.Button> ();
			} 
		}
		Debug.LogWarning ("Buttonコンポーネントが見つかりませんでした。");
		return null;
	}
	
	private UnityEngine.UI.Text SetChildText(Transform parentTrans, string str)
	{
		bool bIsSucceed = false;
		UnityEngine.UI.Text retText = CheckChildText (parentTrans);
		if(retText)
		{
			bIsSucceed = true;
			retText.text = str;
		}else{
			Debug.LogWarning("textコンポーネントが見つかりませんでした。");
		}
		return retText;
	}

	public PhotonManager	photonMng;		//PhotonMngクラス
	public Transform		roomNameObj;	//表示場所
	public Transform		playerCountObj;	//表示場所
	public Transform		roomStatusObj;	//表示場所
	public Transform		inRoomObj;		//表示場所
	public InputField		inputBox;			//生成時の情報
	public stLOBBYOPTION	lobbyOption;

	[HideInInspector]	public Transform	lobbyTrans;	//自身を生成した物体
	public stROOM_INFO	roomInfo;
	/// <summary>
	/// Set by whatever creates this row; it indexes PhotonNetwork.GetRoomList, and the default -1
	/// makes RoomInit skip the lookup.
	/// </summary>
	[HideInInspector]	public int	roomId = -1;
	[HideInInspector]	public int	roomName = -1;
	public bool			isDefaultDrawRoomInfo = true;//roomNameなど、Roomのデフォルト表示をオンオフ

	void Start () {
		if (isDefaultDrawRoomInfo) {
			RoomInit ();
			DrawRoomName ();
			DrawPlayerCount ();
			DrawRoomStatus ();
			DrawInRoom ();
		}
	}

	void Update () {
	
	}
	void RoomInit(){

		// With roomId left at -1, roomInfo keeps its defaults of no name and 0 of 0 players, which
		// DrawInRoom treats as full, disabling the button.
		if (roomId < 0) {
			Debug.Log ("roomIdが不正です。 => roomId = " + roomId);
			return;
		}

		var RoomList = PhotonNetwork.GetRoomList ();
		roomInfo.name		= RoomList[roomId].name;
		roomInfo.maxPlayers	= RoomList[roomId].maxPlayers;
		roomInfo.playerCount= RoomList[roomId].playerCount;
		roomInfo.isOpen		= RoomList[roomId].open;
		foreach (PhotonPlayer p in PhotonNetwork.playerList)
		{
		}
	}

	void DrawRoomName(){
		string str 			= roomInfo.name;
		SetChildText(roomNameObj, str);
	}

	void DrawPlayerCount(){
		// Example: 3 players in a 4-player room shows 3 / 4.
		string str = roomInfo.playerCount.ToString() + " / " + roomInfo.maxPlayers.ToString();
		SetChildText(playerCountObj, str);

	}

	void DrawRoomStatus (){
		string str = "プレイ中";//(true)
		// A closed room is checked first; an open room at or above its limit gets the
		// waiting-to-start text, and any other room gets the waiting-for-players text.
		if (!roomInfo.isOpen) {//参加禁止
			str = "プレイ中";
		}else if(roomInfo.playerCount >= roomInfo.maxPlayers){//開始待ち
			str = "ゲーム開始 待ち";
		}else{
			str = "参加者 待ち";
		}
		SetChildText(roomStatusObj, str);
	}
	void DrawInRoom (){
		bool bCanChange = true;//部屋の状態
		string str = "入室";
		// Only the player count decides the label; a closed room that is not full still reads as
		// enterable.
		if (roomInfo.playerCount >= roomInfo.maxPlayers) {
			str = "満室";
			bCanChange = false;
		}
		Text DrawText = SetChildText(inRoomObj, str);
		if(!bCanChange){
			Button DrawButton = GetChildButton(inRoomObj);
			if(DrawButton){
				DrawButton.GetComponent<Button> ().interactable = false;
			}
		}
	}

	/// <summary>
	///  @param[in] 部屋に入室を試みる
	/// </summary>
	public void PushInRoom ()
	{
		Debug.Log ("☆部屋の入室処理");
		bool bIsSuccess = false;
		string PlayerDefaultName = SaveLoad.Data.playerInfo.name;
		PhotonNetwork.playerName = PlayerDefaultName;
		//inRoomが押されたってことは、入室処理
		bIsSuccess = photonMng.JoinRoom (this.roomInfo.name);
	}

	
	public void PushCreateRoom ()
	{
		// Calls CreateRoom on the first RoomSet found on this GameObject.
		GetComponent<RoomSet> ().CreateRoom ();
	}
	void CreateRoom()
	{
		//メソッド名のまんまです。※コメントでかく意味↓
		Debug.Log ("☆部屋の生成時処理");
		string PlayerDefaultName = SaveLoad.Data.playerInfo.name;
		PhotonNetwork.playerName = PlayerDefaultName;
		// This local string hides the int field roomName. An empty box names the room after the
		// current room count plus one, so 2 rooms give suffix 3.
		string roomName = this.inputBox.text;
        if( roomName == string.Empty){
			roomName = "団子るーむ" + (PhotonNetwork.countOfRooms + 1);
		}

		// Used when an option Text is not assigned; an assigned text must parse as an integer or
		// int.Parse throws, and the player limit below follows the same rule with 4 as its
		// default.
		int	dangoCount	= 40;
		int	addDangos	= 40;
		int	addEnemys	= 40;

		//何個できるかを、DontDestroyOnLoadのgameObjectから参照する
		if (lobbyOption.dangoCountText)	{	dangoCount	= int.Parse(lobbyOption.dangoCountText.text);}
		if (lobbyOption.addDangosText)	{	addDangos	= int.Parse(lobbyOption.addDangosText.text);}
		if (lobbyOption.addEnemysText)	{	addEnemys	= int.Parse(lobbyOption.addEnemysText.text);}
		
		GameObject createInitRoom = Instantiate(lobbyOption.prefabInitRoom) as GameObject;
		if(createInitRoom)
		{
			var initRoom = createInitRoom.GetComponent<CreateRoomInit> ();
			if(initRoom){
				initRoom.defaultDangoCount = dangoCount;
				initRoom.addDangos			= addDangos;
				initRoom.addEnemys			= addEnemys;
			}else{
				Debug.LogWarning("script[CreateRoomInit]が見つかりません。");
			}
		}else{
			Debug.LogWarning("obj[CreateRoomInit]が見つかりません。");
		}

		int nUserNum = 4;
		if (lobbyOption.ninzuuText) {
			nUserNum = int.Parse (lobbyOption.ninzuuText.text);
		}
		this.photonMng.CreateRoom (roomName, nUserNum );
	}
}
