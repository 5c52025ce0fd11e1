/*
 * Owns the Photon connection and room flow, and spawns the UI prefabs around them. Start leaves
 * any joined room, optionally connects, and instantiates each prefab package whose flag is set,
 * wiring lobby and chat components back to this object. Room requests go straight to
 * PhotonNetwork. PUN then calls the On* handlers by name: a successful join changes scene, and a
 * failure shows an error prefab. Chat lines arrive through the SendChat RPC and go to the
 * ChatSystem cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotonManager : Photon.MonoBehaviour
{
	enum enDRAWTEXTS
	{
		roomName = 0,
		maxPlayer,
		nowPlayer,
		player1,
		player2,
	};

	[System.Serializable]
	public struct stTEXT_OBJECTS
	{
		[Tooltip("Start時にPrefabを生成します")]
		[SerializeField]
		public bool isStartingInstantiate;
		[SerializeField]
		[Tooltip("プレハブ：photonStatus")]
		public GameObject photonStatusPrefab;
		[SerializeField]
		[Tooltip("上記プレハブ格納先")]
		public Transform inParentWithPhotonStatus;
	};

	/// <summary>
	/// When true, Start connects at once; otherwise ConnectionPhoton must run before any room call.
	/// </summary>
	public bool isStartingConnection;
	private ChatSystem chatSystem;

	/// <summary>
	/// Filled by ConnectionPhoton and OnJoinedRoom; other objects send RPCs through it.
	/// </summary>
	[HideInInspector]	public PhotonView m_photonView;
	[SerializeField]
	[Tooltip("PhotonStatus表示用Windowsを定義します")]
	public stTEXT_OBJECTS drawPhotonStatus;
	[SerializeField]
	[Tooltip("Lobby表示用Objectを定義します")]
	public stTEXT_OBJECTS lobbyPackage;
	[SerializeField]
	[Tooltip("ChatSystemのObjectを定義します")]
	public stTEXT_OBJECTS chatPackage;
	[SerializeField]
	[Tooltip("入室失敗時に出現させるプレハブを定義します")]
	public stTEXT_OBJECTS errorJoinRoom;
	[SerializeField]
	[Tooltip("部屋の作成失敗時に出現させるプレハブを定義します")]
	public stTEXT_OBJECTS errorCreateRoom;
	[SerializeField]
	[Tooltip("サーバ接続時のエラーメッセージ")]
	public stTEXT_OBJECTS errorMaxCcu;
	// プライベート
	private string	joinRoomName;

	void Awake()
	{
		// Keeps the parent, and this object under it, alive across the scene load that
		// OnJoinedRoom starts.
		DontDestroyOnLoad(transform.parent);
	}
	
	private void Start()
	{
		ExitRoom();
		
		if( true == isStartingConnection )
		{
			ConnectionPhoton();
		}
		if( true == drawPhotonStatus.isStartingInstantiate )
		{
			AddPhotonStatus(drawPhotonStatus);
		}
		if( true == lobbyPackage.isStartingInstantiate )
		{
			AddPhotonStatus(lobbyPackage);
		}
		if( true == chatPackage.isStartingInstantiate )
		{
			GameObject go  = AddPhotonStatus(chatPackage);
			if( go )
			{
				// Cached for ReceiveChat; if no chat package is spawned here, incoming chat lines
				// are dropped with a warning.
				chatSystem = go.GetComponent<ChatSystem>();
			}
		}
		StartingCreateBox(errorJoinRoom);
		StartingCreateBox(errorCreateRoom);
		StartingCreateBox(errorMaxCcu);
	}
	

	private void StartingCreateBox(stTEXT_OBJECTS text_object )
	{
		if( true == text_object.isStartingInstantiate )
		{
			GameObject go  = AddPhotonStatus(text_object);
		}
	}

	void Update()
	{
	}
	
	public void ConnectionPhoton()
	{
		m_photonView = GetComponent<PhotonView>();
		
		// PUN keeps clients with different version strings apart, so builds that should meet must
		// pass the same value.
		PhotonNetwork.ConnectUsingSettings( "0.1" );
		if (string.IsNullOrEmpty(PhotonNetwork.playerName) )
		{
			// Builds a default name from the local player ID when none is set.
			PhotonNetwork.playerName = "プレイヤー" + PhotonNetwork.player.ID;
		}
	}
	
	
	public bool JoinRoom(string room_name )
    {
		 
        // Stored so OnPhotonJoinRoomFailed can hand the requested name to its popup.
        this.joinRoomName = room_name;
        return PhotonNetwork.JoinRoom( room_name );
	}
	public void CreateRoom(string room_name,int playerMax=4 )
    {
		// Creates a visible, open room capped at playerMax players, four unless given.
		PhotonNetwork.CreateRoom( room_name, true, true, playerMax );
	}

	public void RenamePlayer(string str)
	{
		PhotonNetwork.playerName = str;
	}

	public void ExitRoom()
	{
		if( PhotonNetwork.connectionStateDetailed == PeerState.Joined )
		{
			PhotonNetwork.LeaveRoom();
		}
	}
	


	private void OnJoinedLobby()
	{
	}
	
	
	private void OnJoinedRoom()
	{
		m_photonView = GetComponent<PhotonView>();
		GameManagers.Scene.SceneChange_fadeout(SceneManager.enSCENE.mainBoardGame);
	}
	
	/// <summary>
	/// 部屋に入るのを失敗したときのコール
	/// 困った時は、とりあえず即席で部屋をつくる
	/// </summary>
	private void OnPhotonRandomJoinFailed()
	{
		Debug.Log("部屋がないから作る");
		int roomNum = PhotonNetwork.countOfRooms;
		// Makes a two-player room whose name ends with the current room count, for example 3 when
		// three rooms exist.
		PhotonNetwork.CreateRoom("わっほいるーむ"+ roomNum, true, true, 2);
	}
	
	/// <summary>
	/// 対戦相手が切断したときとき
	/// </summary>
	private void OnPhotonPlayerDisconnected()
	{
		Debug.LogWarning("対戦相手が居なくなりました"+ PhotonNetwork.countOfPlayers);
	}



	private void OnPhotonJoinRoomFailed()
	{
		Debug.Log("入室に失敗しました。（正常処理）");
		// Only one join-error popup at a time: if the container already has a child, nothing is
		// spawned.
		if( 0 < this.errorJoinRoom.inParentWithPhotonStatus.childCount )
		{
			return;
		}
		//エラー表示
		GameObject go = Instantiate(errorJoinRoom.photonStatusPrefab, transform.position, transform.localRotation ) as GameObject;
		go.transform.SetParent (errorJoinRoom.inParentWithPhotonStatus, false );
		OrderjoinRoom join_obj = go.GetComponent<OrderjoinRoom>();
		if( join_obj )
		{
			// The popup receives the room name that failed to join.
			join_obj.orderJoinName = this.joinRoomName;
		}
	}
	private void OnPhotonCreateRoomFailed()
	{
		Debug.Log("部屋の作成にに失敗しました。（正常処理）");
		//エラー表示
		GameObject go = Instantiate(errorCreateRoom.photonStatusPrefab, transform.position, transform.localRotation ) as GameObject;
		go.transform.SetParent (transform, false );
	}
	private void OnPhotonMaxCccuReached()
	{
		Debug.Log("接続人数がやばい");
		PopupError(errorMaxCcu.photonStatusPrefab);
	}
	private void OnDisconnectedFromPhoton()
	{
		Debug.Log("接続人数がやばい2");
	}

	/// <summary>
	/// サーバへの接続に失敗したときのコール
	/// </summary>
	private void OnFailedToConnectToPhoton()
	{
		Debug.Log("接続人数がやばい3");
	}

	
	private void PopupError(GameObject prefab)
	{
		// SetParent with false keeps the prefab's local transform under this object.
		GameObject go = Instantiate(prefab, transform.position, transform.localRotation ) as GameObject;
		go.transform.SetParent (transform, false );
	}

	private bool TextUpdate(GameObject text_obj, string value )
	{
		bool ret = false;
		// Returns true only when the object exists and has a Text; either miss logs a warning and
		// returns false.
		if( text_obj )
		{
			Text text = text_obj.GetComponent<Text>();
			if( text )
			{
				text.text = value;
				ret = true;
			}
			else
			{
				Debug.LogWarning("指定のオブジェクトにtextが見つかりません。");
			}
		}
		else
		{
			Debug.LogWarning("指定のオブジェクトが見つかりません");
		}
		return ret;
	}



	[RPC]
	void SendChat(string new_line)
	{
		Debug.Log("SendMessageTest(Net) - Start");
		ReceiveChat(new_line);
	}

	
	public void ReceiveChat(string new_line)
	{
		Debug.Log("ChatLogを追加します。 → " + new_line);
		if (chatSystem == null)
		{
			Debug.LogWarning("ReceiveChat - ChatSystem が存在しません。");
			return ;
		}
		chatSystem.AddLog(new_line);
	}



	private GameObject AddPhotonStatus( stTEXT_OBJECTS package )
	{
		//プレハブ確認
		if( package.photonStatusPrefab == null)
		{
			Debug.LogWarning("AddPhotonStatus - プレハブ[photonStatus]が存在しません。");
			// A null return tells Start that nothing was spawned, so no ChatSystem gets cached.
			return null;
		}
		
		GameObject win=GameObject.Instantiate( package.photonStatusPrefab ) as GameObject;
		
		LobbyPhoton lobby = win.GetComponent<LobbyPhoton>();
		if( lobby )
		{
			lobby.photonMng = GetComponent<PhotonManager>();
		}
		//Ver.1.1 Chat機能
		ChatSystem chat = win.GetComponent<ChatSystem>();
		if( chat )
		{
			// The chat UI then sends through this manager's photon view, so its SendChat RPC lands
			// on this object.
			chat.photonView = this.photonView;
		}
		//格納先
		if( package.inParentWithPhotonStatus )
		{
			win.transform.SetParent( package.inParentWithPhotonStatus );
		}
		else
		{
			Debug.Log("AddPhotonStatus - 格納先[inParentWithPhotonStatus]が存在しません。");
		}
		return win;
	}

	public string GetPlayerName()
	{
		return PhotonNetwork.playerName;
	}
}
