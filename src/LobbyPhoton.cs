/*
 * Rebuilds the lobby's room list. When Photon reports a room list update, or when GP_UpdateLobby
 * is called, UpdateLobby_run destroys the children of putRooms. It then adds one roomPrefab per
 * entry of PhotonNetwork.GetRoomList, plus a trailing createRoomPrefab, refreshes the player count
 * text and plays a sound. AddRoomPrefab places each entry purely through anchors, in rows 0.2 of
 * the parent's height tall, counted from the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyPhoton : Photon.MonoBehaviour {
	public GameObject lobbyObject;
	public GameObject layoutMain;
	public GameObject roomPrefab;
	public GameObject createRoomPrefab;
	public Transform putRooms;
	public Text lobbyCount;
	public AudioClip lobbyUpdateSe;

    /// <summary>
    /// This is handed to each spawned RoomSet when both exist.
    /// </summary>
    public PhotonManager photonMng; // 連携参照

	// Use this for initialization
	void Start () {
		if(layoutMain == null){
			Debug.LogWarning("layoutMain が存在しません。インスペクタから定義して下さい。");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// ルームリスト更新時の処理
	/// </summary>
	void OnReceivedRoomListUpdate(){
        UpdateLobby_run();
	}

    //Event発火できない対策
    public void GP_UpdateLobby(){
        UpdateLobby_run();
    }


	//ロビー情報の再表示
	public bool UpdateLobby_run(){		
        const float top = 1.0f;
        const float inter = 0.2f;
        bool isForgetAll = false; //全て忘れる処理

        int downCount       = 0;
        //項目リストを更新し整列などして…LobbyPrefab表示更新
        Debug.Log("ロビー情報の更新 - begin");

        // Old entries are cleared first so repeated updates do not stack up; Destroy takes effect
        // only at frame end, so the old children still exist beside the new ones during this call.
        DeleteRoomsList();

		foreach(RoomInfo room in PhotonNetwork.GetRoomList()){
			// Each entry's only link to its room is its position in the loop, which is stored as
			// RoomSet.roomId.
			AddRoomPrefab(roomPrefab, downCount);
			downCount++;
		}
		//部屋を作るプレハブ追加
		AddRoomPrefab(createRoomPrefab, downCount, true);
		
		lobbyCount.text = GetLobbyCountToString();

		GameManagers.Sound.PlayAudio_ready(lobbyUpdateSe);

        Debug.Log("ロビー情報の更新 - end : " +  GetLobbyCountToString());

        return isForgetAll;
	}


	//ロビーを抜ける
	public void ExitLobby(){
		lobbyObject.SetActive(false);
		PhotonNetwork.LeaveLobby ();
	}
	
	//文字列取得
	public string GetLobbyCountToString(){
		string str = PhotonNetwork.countOfPlayers.ToString();
		str += "/20";
		return str;
	}
	
	//プレハブ追加。
	//これによって、配置を更新する。isHalfは部屋生成ボタン用
	private void AddRoomPrefab(GameObject prefab, int count, bool isHalf = false){
		const float top = 1.0f;
		const float inter = 0.2f;
        const bool  isForgetAll = false; 
		float half = 0.0f;

		//ハーフ用の高さの変化
		if(isHalf)
		{
			half = 0.5f;
		}
		
		/*プレハブ生成
		*余計な回転を消すすため`、Prefeabそのものを修正する**/
		Vector3 position_zero = new Vector2(0.0f, 0.0f);
		Vector3 position_per = new Vector3(0.0f,0.0f,0.0f);
		Vector3 scale_per = new Vector3(1f, 1f, 1f);
		GameObject roomObj = Instantiate(prefab, position_per, transform.rotation) as GameObject;
        RoomSet roomset = roomObj.GetComponent<RoomSet>();
        if(roomset && photonMng){
            roomset.photonMng = photonMng;
        }
		RectTransform roomRect = roomObj.GetComponent<RectTransform>();
		
		
		//PutRoomsパネルに入れる。Listになにかしらいるなら、そこを検索して入れるとよい
		roomObj.transform.SetParent(putRooms);
		
		//計算
		float height = top - inter*(count+1) + inter*half;
		// Row count spans from 1−0.2(count+1) to 1−0.2·count, so count 2 gives 0.4 to 0.6. The
		// create-room entry, with half 0.5, starts 0.1 higher, so after 3 rooms it spans 0.3 to
		// 0.4.
		float highLow = top - inter*(count);
		Vector2 anc_min = new Vector2(0.0f, height);
		Vector2 anc_max = new Vector2(0.96f, highLow);
		

		
		//ローカル座標の再設置と挙動の変化
		roomRect.localPosition = position_per;
		roomRect.localScale = scale_per;
			
		//親に対する高さを算出。
		roomRect.offsetMin = position_zero;
		// Zero offsets make the rect match its anchors, so anchorMin and anchorMax alone set its
		// size.
		roomRect.offsetMax = position_zero;	
		
		roomRect.anchorMin= anc_min;  
		roomRect.anchorMax = anc_max; 

		//入室者が押下して、LobbyベースのidをRPCでオーナーのidと照合のため、prefabから取得
		roomObj.GetComponent<RoomSet>().roomId = count;
		//ロビー名を取得。
		roomObj.GetComponent<RoomSet>().lobbyTrans = transform;
	}
	
	//**シーン破棄
	//プレハブを画面にすべてに破棄する
	private void DeleteRoomsList (){
		if(putRooms){
			foreach (Transform child in putRooms) {
				Destroy(child.gameObject);
			}
		}
	}
	//部屋を抜ける
	public void ExitRoom(){
		PhotonNetwork.LeaveRoom ();
	}
}
