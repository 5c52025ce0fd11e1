/*
 * Keeps a Photon room's board game in step across clients by sending RPCs through this object's
 * photonView. The master client builds the player list in playerListMng.playerList_mst, the board
 * tiles and the room options, and pushes them to the other clients. A client that joins late asks
 * the master in Start to rebuild and resend the list. The player-list, board and ready broadcasts
 * each run in a coroutine that waits until IsAllMatchPlayerMode reports true, and each has its own
 * isSend flag so a repeated request does not start a second loop. Ready notices feed CheckReady,
 * which moves GameManagers.Mode.GameMode on through AllReadyAction once every player panel is
 * ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoardPhotonManager : Photon.MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        Debug.LogWarning("PhotonNetwork.player.isMasterClient = " + PhotonNetwork.player.isMasterClient + " name = " + PhotonNetwork.player.name);

        // Setup runs only when this client has already joined a room; otherwise Start does
        // nothing.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            //途中から参加した場合
            Debug.LogWarning("★プレイヤーリスト再取得");

            //トップで入手したIconをSEND
            int icon = SaveLoad.Data.playerInfo.iconId;
            // The icon read from the save data is sent only to the master, tagged with this
            // client's Photon ID so the master can update the matching panel.
            int photon_id = PhotonNetwork.player.ID;
            photonView.RPC("ReceivePlayerIconId", PhotonTargets.MasterClient, photon_id, icon);



            // A non-master asks the master to rebuild its list, which rebroadcasts icons, modes
            // and the list, and then also requests the list through GetBoardList. Because
            // SendPlayerList ignores calls while a send is pending, that second request may be
            // dropped. The master instead rebuilds directly.
            if (PhotonNetwork.isNonMasterClientInRoom)
            {

                //リセット後にBoardListを取得
                photonView.RPC("ResetPlayerList", PhotonTargets.MasterClient);
                GetBoardList();
            }
            else
            {
                ResetPlayerList();
            }




            Debug.LogWarning("部屋情報取得要求");
            // The master answers only the Others target through ReceiveRoomOption, so the master's
            // own option values stay as they are.
            photonView.RPC("SendRoomOption", PhotonTargets.MasterClient);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // This debug shortcut works only in the Windows editor: pressing K rebuilds the local
        // player list and redistributes it.
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKeyDown(KeyCode.K))
        {
            Debug.Log("デバッグ用：Kキー：ボード再取得");
            ResetPlayerList();
        }
    }

    /// <summary>
    /// 他のクライアントが接続したときの処理
    /// </summary>
    /// <param name="player"></param>
    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("誰かが接続したよ！" + player.ID + " / " + player.name);
        string statusText = player.name + " さんが接続しました。";
        // The join notice goes both into the chat log as a system line and into a popup that lasts
        // 5 seconds.
        GameManagers.Chat.AddLog("[システム]"+statusText);
        GameManagers.menu.Message.AddMessage(statusText, PopMessageManager.enICON_MESSAGE.information, 5.0f);

        //SEの再生
        GameManagers.Sound.PlayAudio_ready( this.connectSe);

        //部屋の人数更新
        roomBoard.RoomInfoUpdate();
    }

    /// <summary>
    /// 他のクライアントが切断したときの処理 
    /// </summary>
    /// <param name="player"></param>
    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        string statusText = player.name + " さんが切断しました。";
        GameManagers.Chat.AddLog("[システム]" + statusText);
        GameManagers.menu.Message.AddMessage(statusText, PopMessageManager.enICON_MESSAGE.information, 5.0f);

        //SEの再生
        GameManagers.Sound.PlayAudio_ready(this.disConnectSe);



        // Between rounds (readyStay or gameResult), only the master rebuilds and rebroadcasts the
        // list. During play, the leaver's panel is switched to CPU instead, and once the room
        // holds one player or fewer the mode jumps straight to gameResult.
        Debug.Log("プレイヤー接続：" + player.ID + ": " + player.name);

        //部屋の人数更新
        roomBoard.RoomInfoUpdate();

        //Readyリスタート前はPlayerPanelの再描画
        if (GameManagers.Mode.GameMode == ModeManager.enGAME_MODE.readyStay
            || GameManagers.Mode.GameMode == ModeManager.enGAME_MODE.gameResult)
        {
            if (PhotonNetwork.player.isMasterClient)
            {
                ResetPlayerList();
            }
        }
        else
        {
            //それ以外はPlayerPanelをCPUに切り替え
            playerListMng.ChangeEntrant(player.ID, PlayerListManager.enENTRANT.cpu);

            //CPUカードの状態更新
            playerListMng.SetCpuCard(false);


            //全員退室した場合は即終了する
            if (PhotonNetwork.room.playerCount <= 1)
            {
                //ゲームを終了させる
                GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameResult;
            }
            else
            {
                // With other players still present, readiness is checked again, because the room
                // count that CheckReady compares against has just dropped and a wait on the player
                // who left can end here.
                CheckReady();
            }
        }
    }

    /// <summary>
    /// マスタークライアントの切断処理
    /// </summary>
    /// <param name="player"></param>
    public void OnMasterClientSwitched(PhotonPlayer player)
    {
    }

    /// <summary>
    /// 部屋の公開状態を変更する
    /// </summary>
    /// <param name="isOpen"></param>
    public void ChangeRoomOpen(bool isOpen)
    {
        Debug.LogWarning("部屋に鍵をかけました");
        if (PhotonNetwork.connectionStateDetailed != PeerState.Joined)
        {
            Debug.LogWarning("部屋に接続してません。 - ChangeRoomOpen");
            return;
        }
        // A non-master caller only gets a warning; the room's open flag is still set below.
        if(! PhotonNetwork.player.isMasterClient)
        {
            //NOTE:MasterClientを変更しない状態で鍵をかける処理がコールされた場合、同時にマスター切断も行えばゲーム開始できそうだが???
            Debug.LogWarning("マスター以外が鍵をかけました（中断しません）。 - ChangeRoomOpen");
       }

        // Photon uses the room's open flag to decide whether new players may join.
        PhotonNetwork.room.open = isOpen;
    }


    /// <summary>
    /// このPCがマスタークライアントの場合、プレイヤーリストの情報を
    /// PhotonNetwork越しに配布する
    /// </summary>
    public void SendPlayerList_local()
    {
        // Only the master distributes, with fade-in enabled; on any other client this call does
        // nothing.
        if (PhotonNetwork.player.isMasterClient)
        {
            SendPlayerList(true);
        }
    }



    /// <summary>
    /// 各プレイヤーにプレイヤー情報配置を行う要求を出すメソッド
    /// </summary>
    [RPC]
    void SendPlayerList(bool isFadeIn = false)
    {
        Debug.Log("[RPC]SendPlayerList - begin");

        // While a send is pending, further calls are ignored, so at most one SendPlayerList_loop
        // runs at a time.
        if (!this.isSendPlayerList)
        {
            this.isSendPlayerList = true;

            // StartCoroutine runs the loop up to its first yield right away. If every player
            // already matches, the list is sent and the flag is cleared before this method
            // returns.
            StartCoroutine(this.SendPlayerList_loop(isFadeIn));
        }

        Debug.Log("[RPC]SendPlayerList - end");
     }
    /// <summary>
    /// 全員の配置完了後にサーバへ送信するメソッドのコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator SendPlayerList_loop(bool isFadeIn = false)
    {

        // checkTime starts at 0, so the first pass checks at once and later passes check about
        // every 0.5 s. At 60 fps that is roughly once every 30 frames.
        float interval = 0.5f;
        float checkTime = 0.0f;

        do
        {
            checkTime -= Time.deltaTime;
            if (checkTime < 0.0f)
            {
                checkTime = interval;

                // The list is sent only after every client reports the matching mode. After
                // sending, the flag is cleared and PlayerOwnAfter runs on the master as well.
                if (this.playerListMng.IsAllMatchPlayerMode())
                {
                    //全員がPlayerListの受信を完了させた場合

                    //サーバへデータを返信する処理
                    this.SendPlayerList_submit(isFadeIn);

                    //送信中フラグを消去する
                    this.isSendPlayerList = false;

                    //ドック（スレイブ）の作成
                    PlayerOwnAfter();

                    //コルーチンを終了する
                    break;
                }
            }

            // The loop waits one frame between passes. The do-while also ends if the flag is
            // cleared somewhere else.
            yield return null;
        }
        while (this.isSendPlayerList);
    }
    /// <summary>
    /// PlayerOwnの作成を行い、その後の処理を行う
    /// </summary>
    private void PlayerOwnAfter()
    {
        Debug.LogWarning(" PlayerOwnAfter - begin");
        // Only shufflePlayer mode does anything here. The method runs on the master after it sends
        // and on each receiver after the last entry arrives.
        switch (GameManagers.Mode.GameMode)
        {
            case ModeManager.enGAME_MODE.shufflePlayer:
                this.playerListMng.ShufflePlayerTerm();
                Debug.LogWarning(" PlayerOwnAfter - shufflePlayer");
                break;
        }
        Debug.LogWarning(" PlayerOwnAfter - end");
    }
    /// <summary>
    /// 各プレイヤーに送信実行するメソッド
    /// </summary>
    void SendPlayerList_submit(bool isFadeIn = false)
    {
        //プレイヤーリストの数
        int loop = 0;

        Debug.LogWarning("[RPC]SendPlayerList_submit - begin");

        //プレイヤーリストの一覧
        List<PlayerListManager.stPLAYER_INFO> playerList_mst = this.playerListMng.playerList_mst;

        //ループの最大値、0スタート
        int max_loop = playerList_mst.Count - 1;

        // Each entry becomes one RPC to Others, carrying its index and max_loop = Count - 1 so
        // receivers know the first and last messages. For example, 4 entries go out as loop 0 to 3
        // with max_loop 3. An empty list sends nothing.
        foreach (PlayerListManager.stPLAYER_INFO playerInfo in playerList_mst)
        {
            int id = playerInfo.id;
            int photon_id = playerInfo.photonId;
            string name = playerInfo.name;
            // Enum fields are cast to int for the RPC and cast back in ReceivePlayerList.
            int dir = (int)playerInfo.dir;
            int pinkCount = playerInfo.pinkCount;
            int whiteCount = playerInfo.whiteCount;
            int greenCount = playerInfo.greenCount;
            int colorsCount = playerInfo.colorsCount;
            int icon = (int)playerInfo.iconID;
            int entrant = (int)playerInfo.entrant;
            int mode = playerInfo.modeReceive;

            //「接続元（このスクリプト）以外」の、参加プレイヤー全員にPlayerListを送信する
            photonView.RPC("ReceivePlayerList", PhotonTargets.Others
                , id
                , photon_id
                , name
                , dir
                , pinkCount
                , whiteCount
                , greenCount
                , colorsCount
                , icon
                , entrant
                , mode
                , loop
                , max_loop
                , isFadeIn
            );

            //次のループ数でインクリメント
            loop++;
        }

        Debug.LogWarning("[RPC]SendPlayerList_submit - end");
    }
    /// <summary>
    /// 各クライアントが受け取って、表示・格納するメソッド
    /// </summary>
    /// <param name="id">プレイヤーリストに格納するためのID</param>
    [RPC]
    void ReceivePlayerList(int id, int photon_id, string name,
            int dir, int pink_count, int white_count, int green_count, int colors_count, 
            int icon, int entrant, int mode,
            int loop, int max_loop, bool isFadeIn = false)
    {
        Debug.LogWarning("[RPC]ReceivePlayerList - begin" + loop);

        // The message with index 0 clears the local panels before the new set is built.
        if(loop <= 0)
        {
            //もし0なら、既存のデータを削除する
            Debug.LogWarning("プレイヤーリストの初期化 : ");
            this.playerListMng.DeletePlayerPanel();
        }

        Debug.LogWarning("[RPC] 1 ReceivePlayerList - begin" + loop);

        //「自分の持つプレイヤー数」よりも大きい場合
         if (id < this.playerListMng.playerList_mst.Count)
        {
            // An entry whose id is below the current playerList_mst count is dropped here without
            // creating a panel.
            Debug.LogWarning("ReceivePlayerList - 現在のPlayerList上限値よりも高いです。処理を中断します。 id => "
                + id + ", playerListMng.playerList_mst.Count => " + this.playerListMng.playerList_mst.Count
            );
            return;
        }

        Debug.LogWarning("[RPC] 2 ReceivePlayerList - begin" + loop);
        // The entry starts as a CPU entry named "(noname)", then every field is overwritten from
        // the message, including entrant through ChangeEntrant.
        PlayerListManager.stPLAYER_INFO playerInfo = new PlayerListManager.stPLAYER_INFO(id, photon_id, "(noname)", PlayerListManager.enENTRANT.cpu);
         playerInfo.name = name;
        playerInfo.dir = (PlayerListManager.enDIR)dir;
        playerInfo.pinkCount = pink_count;
        playerInfo.whiteCount = white_count;
        playerInfo.greenCount = green_count;
        playerInfo.colorsCount = colors_count;
        playerInfo.iconID = (PlayerListManager.enCHAR_ICON)icon;
        playerInfo.ChangeEntrant( (PlayerListManager.enENTRANT)entrant);
        playerInfo.modeReceive = mode;
        this.playerListMng.CreatePlayerPanel(playerInfo, isFadeIn);

        Debug.Log("ReceivePlayerList - 受領中... LOOP = " + loop + " / " + max_loop);
        // The last index finishes the set: the UI limits are refreshed, panels are pruned with
        // DeletePlayerPanel(false), they fade in, and PlayerOwnAfter runs. With max_loop 3 this
        // happens on loop 3.
        if(max_loop <= loop)
        {
            Debug.LogWarning("シャッフル終了 : " + GameManagers.Mode.GameMode );

            //最後のLoopまで終了したら、UIの再設定のみ行う（BoardListには何もしない。）
            this.playerListMng.SetUI_max_player();
            this.playerListMng.DeletePlayerPanel(false);
            StartCoroutine( this.playerListMng.PlayerPanelFade(true, isFadeIn));

            //ドック（スレイブ）の作成
            PlayerOwnAfter();
        }

        Debug.LogWarning("[RPC] 3 ReceivePlayerList - begin" + loop + " , " + max_loop);
        Debug.Log("[RPC]ReceivePlayerList - end");
    }

    /// <summary>
    /// プレイヤーの準備完了を各クライアントに通知する
    /// </summary>
    [RPC]
    void ReceiveReady(int photon_id, int dir, int depth)
    {
        Debug.Log("[RPC] ReceiveReady: " + photon_id + ", " + dir + ", " + depth);

        //playerListに各プレイヤーのdirを格納する
        this.playerListMng.SetReady(photon_id, dir, depth);

        //送信中は全員チェックを行わない
        if (this.isSendReady)
        {
            // While this client's own SendReadyLoop is pending, the check is skipped. That loop
            // clears isSendReady before it broadcasts to All, so this client's own copy does reach
            // CheckReady.
            Debug.Log("送信中です。CheckReady処理を中断します。");
            return;
        }

        //プレイヤー全員が準備できたかをチェックし、準備OKの場合はゲームを始める
        CheckReady();
    }

    /// <summary>
    /// ゲームスタート
    /// </summary>
    [RPC]
    void StartGame()
    {
        Debug.Log("[RPC]StartGame - begin");
        // The RPC goes to All, so every client, the master included, switches to gameStart.
        GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameStart;

        //ルームの入室人数などを更新する
        roomBoard.RoomInfoUpdate();
        Debug.Log("[RPC]StartGame - end");
    }

    /// <summary>
    /// BoardInfoを各クライアントに送信する
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="type"></param>
    [RPC]
    void SendBoardInfo(int x, int y, int type)
    {
        IList<List<BoardManager.stBOARD_STATUS>> rows = GameManagers.BoardList.tileList;
        // Coordinates are checked against the tileList rows (y) and the columns of that row (x); a
        // coordinate outside them is logged and ignored.
        if (rows == null || y < 0 || y >= rows.Count || rows[y] == null || x < 0 || x >= rows[y].Count)
        {
            Debug.LogWarning("SendBoardInfo - 範囲外の座標を受け取りました。処理を中断します。 x => " + x + ", y => " + y);
            return;
        }

        // The tile is read, changed and written back, which is needed for the change to stick if
        // the element type is a struct.
        BoardManager.stBOARD_STATUS tile = GameManagers.BoardList.tileList[y][x];
        tile.type = (BoardManager.enBOARD_TYPE)type;
        GameManagers.BoardList.tileList[y][x] = tile;
    }

    /// <summary>
    /// BoardListの配置完了通知を全クライアントに送信し、マスの設定を行う
    /// </summary>
    [RPC]
    void SendBoardInfoFix(bool isPopWait = true)
    {
        Debug.LogWarning("[RPC]SendBoardInfoFix - begin");
        // Each receiver builds its board from the tiles set so far. The sender issues this after
        // every tile message.
        StartCoroutine( GameManagers.BoardList.InitBoardCreate(isPopWait));
        Debug.LogWarning("[RPC]SendBoardInfoFix - end");
    }

    /// <summary>
    /// プレイヤーのアイコンIDを送信する
    /// </summary>
    [RPC]
    void SendPlayerIconId()
    {
        // Every client that receives this RPC replies to All with its own icon, so every client
        // refreshes that sender's panel.
        int icon = SaveLoad.Data.playerInfo.iconId;
        int photon_id = PhotonNetwork.player.ID;
        photonView.RPC("ReceivePlayerIconId", PhotonTargets.All, photon_id, icon);
    }
    /// <summary>
    /// プレイヤーのアイコンIDを受け取る
    /// </summary>
    [RPC]
    void ReceivePlayerIconId(int photon_id, int icon_id)
    {
        Debug.Log("[RPC]ReceivePlayerIconId - begin : photon_id : " + photon_id + " / " + icon_id);
        // The panel is matched by Photon ID, not by list position.
        this.playerListMng.IconUpdate(photon_id, icon_id);
        Debug.Log("[RPC]ReceivePlayerIconId - end");
    }


    /// <summary>
    /// プレイヤーのMode状態を送信する（BGM変更用）
    /// </summary>
    [RPC]
    public void SendPlayerMode()
    {
        Debug.Log("[RPC]SendPlayerMode - begin ");
        int photon_id = PhotonNetwork.player.ID;
        // The mode is sent as the int value of GameManagers.Mode.GameMode and stored per player on
        // every client.
        int mode_id = (int)GameManagers.Mode.GameMode;
        photonView.RPC("ReceivePlayerMode", PhotonTargets.All, photon_id, mode_id);
        Debug.Log("[RPC]SendPlayerMode - end / photonId = " + photon_id + " / " + mode_id);
    }
    /// <summary>
    /// プレイヤーのMode状態を受け取る（BGM変更用）
    /// </summary>
    [RPC]
    private void ReceivePlayerMode(int photon_id, int mode_id)
    {
        Debug.LogWarning("[RPC]ReceivePlayerMode - begin : photon_id : " + photon_id + " / " + mode_id);
        this.playerListMng.SetPlayerMode(photon_id, mode_id);
        Debug.LogWarning("[RPC]ReceivePlayerMode - end : photon_id : " + photon_id + " / " + mode_id);
    }

    /// <summary>
    /// 各「new」プレイヤーに、部屋にいる人数分だけインクリメントしたプレイヤー番号を配布する
    /// </summary>
    void SendPlayerInfo_ready()
    {
        // This sends the master the current publish id and this client's Photon ID, then advances
        // publish. For example, id 0 in a 3-player room becomes id 1 with receiveCount 0 and
        // playerCount 3.
        int publish_id = this.publish.id;
        int target_photon_id = PhotonNetwork.player.ID;

        //新しいプレイヤーにPhotonNetwork.player.IDを宛先の情報として送る

        //new, old全員がIDとSendを受け取る
        photonView.RPC("SendPlayerInfo", PhotonTargets.MasterClient
            , publish_id
            , target_photon_id
        );


        //PublishIDをIncrement（投げた側のみ）
        this.publish.nextPublish(PhotonNetwork.room.playerCount);
    }
    

    /// <summary>
    /// プレイヤーリストを作り直し、他のクライアントへ配布する
    /// </summary>
    [RPC]
    void ResetPlayerList()
    {
        //リストを空にする
        playerListMng.DeletePlayerPanel(true);

        //自分以外のアイコン情報を受け取る
        foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList)
        {
            //プレイヤーリストを表示する
            playerListMng.AddPlayerPanel(photonPlayer.ID, photonPlayer.name, PlayerListManager.enENTRANT.player);

            //アイコン情報をやりとり
            photonView.RPC("SendPlayerIconId", PhotonTargets.All);

            //プレイヤーモードをやりとり
            photonView.RPC("SendPlayerMode", PhotonTargets.All);
        }

        //Bordを再構築で他のクライアントへ送り付け
        SendPlayerList(false);


    }

    /// <summary>
    /// publish_idとphoton_idを指定して、プレイヤー情報を新規配布する
    /// </summary>
    /// <param name="publish_id"></param>
    /// <param name="target_photon_id"></param>
    [RPC]
    void SendPlayerInfo(int publish_id, int target_photon_id)
    {
        // The answering client replies to All with its own name, ID and icon, and echoes back the
        // publish id and target so that only the requester acts on the reply.
        string name = PhotonNetwork.player.name;
        int photon_id = PhotonNetwork.player.ID;
        int icon_id = SaveLoad.Data.playerInfo.iconId;

        //photon_idの初期化・アイコン値を引数で受け取る


        photonView.RPC("ReceivePlayerInfo", PhotonTargets.All
            , publish_id
            , target_photon_id
            , photon_id
            , name
            , icon_id
            );
    }
    /// <summary>
    /// 各「宛先以外を含む部屋のプレイヤー」がアイコン情報を受け取る
    /// ※宛先のプレイヤーには通知せず、それ以外の全員へ「何番目のプレイヤーが到着した」か
    /// ※＋　「何人通知したか」の情報を配る
    /// </summary>
    [RPC]
    void ReceivePlayerInfo(int publish_id, int target_photon_id, int photon_id, string player_name, int icon_id)
    {
        Debug.Log("ReceivePlayerInfo - begin / publishId = " + publish_id + " / target_photon_id = " + target_photon_id);

        // Every client receives the broadcast, but only the one whose Photon ID equals
        // target_photon_id goes on.
        if (target_photon_id != PhotonNetwork.player.ID)
        {
            //ターゲットではなかったら転送先：他のスレイブ（今はマスターにしか送ってないから大丈夫っぽいが、のちの不具合防止）
            Debug.LogWarning("★ReceivePlayerInfo - 宛先の異なる通知を受け取りました（Master変更等による可能性あり）。処理を中断します。");
            return;
        }

        //疑似的なサーバ機能のようなもの
        //受け取ったIDは調刷り過去のID？
        if (publish_id <= this.publish.id)
        {
            // This is reached when the echoed publish id is not above this client's publish.id;
            // for example, with a local id of 2, replies carrying 0, 1 or 2 are dropped.
            Debug.LogWarning("★ReceivePlayerInfo - 古いIDの通知を受け取りました。処理を中断します。");
            return;
        }

        //プレイヤーリストを表示する
        playerListMng.AddPlayerPanel(photon_id, player_name, PlayerListManager.enENTRANT.player);
        // The icon is applied through GameManagers.PlayerList, not playerListMng.
        GameManagers.PlayerList.IconUpdate(photon_id, icon_id);

        //参加プレイヤー全員が揃ったら
        if (this.publish.isComplete)
        {

            //Bordを再構築で他のクライアントへ送り付け
            SendPlayerList(false);

        }


        Debug.Log("ReceivePlayerInfo - end");
    }
    /// <summary>
    /// 古いIDに対する
    /// ReceivePlayerInfo、ネットワークが遅延した場合等に不要な情報のやり取りが発生し、
    /// ID空間がリセットされたゲームに不要なIDが流れてくる場合があるのを防止する
    /// </summary>
    /// <param name="target_photon_id"></param>
    /// <param name="photon_id"></param>
    /// <param name="name"></param>
    /// <param name="icon_id"></param>
    [RPC]
    void ReceivePlayerInfo(int target_photon_id, int photon_id, string name, int icon_id)
    {
        //古いIDのプレイヤーからの情報を受け取った場合、それはIDの管理用と判断するので、自分のプレイヤーリストに追加する処理を行う。
        //（新規参入時、それまでのプレイヤーIDを共有しているクライアントの権利が消去されるイベントの対応措置）
        if (target_photon_id != PhotonNetwork.player.ID)
        {
            //ターゲットではなかったら転送先：他のスレイブ（今はマスターにしか送ってないから大丈夫っぽいが、のちの不具合防止）
            Debug.LogWarning("★ReceivePlayerInfo - 宛先の異なる通知を受け取りました（Master変更等による可能性あり）。処理を中断します。");
            return;
        }

        //プレイヤーリストを表示する
        playerListMng.AddPlayerPanel(photon_id, name, PlayerListManager.enENTRANT.player);
        // Unlike the five-argument overload, this one has no publish id check, so any message
        // addressed to this client adds a panel.
        GameManagers.PlayerList.IconUpdate(photon_id, icon_id);
    }

    /// <summary>
    /// 「ろー」などの各プレイヤーデータを受領して、画面に反映するメソッド
    /// </summary>
    /// <param name="photon_id"></param>
    /// <param name="emote_type"></param>
    [RPC]
    void ReceiveEmote(int photon_id, int emote_type)
    {
        Debug.Log("[RPC]ReceiveEmote - start");
        // The emote is shown on the panel whose Photon ID matches.
        GameManagers.PlayerList.AddEmote(photon_id, emote_type);
        Debug.Log("[RPC]ReceiveEmote - end");
    }
    /// <summary>
    /// 「ろー」などの各プレイヤーデータを送信して、画面に反映するメソッド
    /// 
    /// ※str.Emoteが作成された前提なので、SetActive/Vcibleはしていない。
    /// </summary>
    /// <param name="emote_type"></param>
    public void SendEmote(int photon_id, int emote_type)
    {
        // The RPC targets All, including the sender, so the sender's own emote appears through the
        // same ReceiveEmote path.
        Debug.Log("[RPC]SendEmote - start");

        //全員へ送信する
        photonView.RPC("ReceiveEmote", PhotonTargets.All, photon_id, emote_type);

        Debug.Log("[RPC]SendEmote - end");
    }


    /// <summary>
    /// RoomOptionのSendを行う
    /// 
    /// NOTE:CreateRoomのタイミングでは、SetRoomPropertiesで値を設定すると
    /// 余計に要素ごと削除されるので値を食わせることはできない。
    /// 
    /// </summary>
    [RPC]
    void SendRoomOption()
    {
        Debug.Log("[RPC]SendRoomOption - begin");

        // Only the master sends the options; any other client logs and returns.
        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            Debug.LogWarning("SendRoomOption - マスターでは無い方が部屋情報を展開しようとしました。処理を中断します。");
            return;
        }

        //スロット数を取得
        int colorsCount_mst = playerListMng.defaultColorsCount;
        int addDangosWithTurn_mst = playerListMng.addDangosWithTurn;
        int addEnemysWithTurn_mst = playerListMng.addEnemysWithTurn;

        // The three values go only to Others, so the master keeps its own values.
        photonView.RPC("ReceiveRoomOption", PhotonTargets.Others, colorsCount_mst, addDangosWithTurn_mst, addEnemysWithTurn_mst);

        Debug.Log("[RPC]SendRoomOption - end");
    }

    /// <summary>
    /// RoomOptionのReceiveを行う
    /// </summary>
    /// <param name="dangos"></param>
    /// <param name="addDangos"></param>
    /// <param name="addEnemys"></param>
    [RPC]
    void ReceiveRoomOption(int dangos, int addDangos, int addEnemys)
    {
        Debug.Log("[RPC]ReceiveRoomOption - begin");

        // Received values overwrite the local ones.
        playerListMng.defaultColorsCount = dangos;
        playerListMng.addDangosWithTurn = addDangos;
        playerListMng.addEnemysWithTurn = addEnemys;
    Debug.LogWarning("[RPC]ReceiveRoomOption - end　（団子数 : " + playerListMng.defaultColorsCount);
    }

    /// <summary>
    /// 情報の送受信の開始（マスタークライアント限定）
    /// </summary>
    void GetBoardList()
    {
        Debug.Log("[RPC]GetBoardList - begin");

        // A master calling this still sends the request; the RPC addressed to MasterClient then
        // runs on the master itself.
        if (PhotonNetwork.isMasterClient)
        {
            Debug.LogWarning("Hostがプレイヤーリスト情報要求を行いました。");
        }
        //リプレイ要求をかける
        photonView.RPC("SendPlayerList", PhotonTargets.MasterClient, false);

        Debug.Log("[RPC]GetBoardList - end");
    }

    /// <summary>
    /// プレイヤーのd準備が完了したことを通知する
    /// </summary>
    /// <param name="photon_id"></param>
    /// <param name="dir"></param>
    /// <param name="depth"></param>
    public void SendReady(int photon_id, int dir, int depth)
    {
        Debug.Log("[RPC準備]SendReady - begin");

        // Earlier popups are cleared before the ready notice goes out.
        GameManagers.menu.Message.DeleteMessage();

        // A dir of 0 or more shows the waiting message, passing a duration of -1.
        if(0 <= dir)
        {
            //Directrionを決める場合、準備完了を中心に待機する
            GameManagers.menu.Message.AddMessage("他のプレイヤーを待っています。", PopMessageManager.enICON_MESSAGE.information, -1.0f);
        }

        //送信中はチェック処理をさせない
        this.isSendReady = true;

        //各々のプレイヤーの準備が終わるのを待つためにコルーチンに格納する
        StartCoroutine(SendReadyLoop(photon_id, dir, depth));

        Debug.Log("[RPC準備]SendReady - end");
    }
    /// <summary>
    /// 各プレイヤーを待つコルーチン メソッド
    /// </summary>
    private IEnumerator SendReadyLoop(int photon_id, int dir, int depth)
    {
        // The check runs on the first pass and then every 2 s. This loop has no exit other than a
        // successful match.
        float interval = 2.0f;
        float checkTime = 0.0f;
        bool isWaiting = false;

        while (true)
        {

            checkTime -= Time.deltaTime;
            if (checkTime <= 0.0f)
            {
                Debug.Log("[コルーチン] SendReadyLoop");

                //一定期間が経過したら時間を戻す
                checkTime = interval;




                //プレイヤーの配置が完了していたら
                if (this.playerListMng.IsAllMatchPlayerMode())
                {
                    //送信中フラグを解除し、チェック処理を行えるようにする
                    this.isSendReady = false;

                    //全てのプレイヤーのreadyが完了したら
                    photonView.RPC("ReceiveReady", PhotonTargets.All, photon_id, dir, depth);

                    // If the very first check succeeds, isWaiting is still false and the message
                    // added by SendReady is left in place.
                    if (isWaiting)
                    {
                        GameManagers.menu.Message.DeleteMessage();
                    }

                    //コルーチンを終了する
                    break;


                }
            }

            // On the first pass without a match, the popup is replaced by a longer waiting
            // message; later passes leave it as it is.
            if (!isWaiting)
            {
                isWaiting = true;
                GameManagers.menu.Message.DeleteMessage();
                GameManagers.menu.Message.AddMessage("他のプレイヤーを待っています。少々お待ちください。", PopMessageManager.enICON_MESSAGE.information, -1.0f);
            }

            yield return null;
        }
    }


    /// <summary>
    /// 各プレイヤーにボード配置を伝えるメソッド
    /// ※送信中はGameModeの遷移ができません
    /// ※全体動作は例外処理が思いつかず動いてません
    /// </summary>
    public void SendBoardInfo(bool isPopWait = true)
    {
        Debug.Log("[RPC]SendBoardInfo - begin");

        //※コルーチンの動作に対してisSendReadyによるチェックを行って
        //2つめ以降の処理を破棄してるので、ちゃんと動きます
        //RPCコール側→isSendReayをtrueにして、全員へ送信を継続

        if (!this.isSendBoardInfo)
        {
            this.isSendBoardInfo = true;

            // While a board send is pending, further calls are ignored.
            StartCoroutine(this.SendBoardInfo_loop(isPopWait));
        }

        Debug.Log("[RPC]SendBoardInfo - end");
    }
    /// <summary>
    /// プレイヤー配置終了を待つコルーチンメソッド
    /// </summary>
    private IEnumerator SendBoardInfo_loop(bool isPopWait = true)
    {

        // This uses the same polling as SendPlayerList_loop: it checks at once, then about every
        // 0.5 s, until every player matches.
        float interval = 0.5f;
        float checkTime = 0.0f;

        do
        {
            Debug.Log("[コルーチン]SendBoardInfo_loop - loop");
            checkTime -= Time.deltaTime;
            if (checkTime < 0.0f)
            {
                checkTime = interval;

                if (this.playerListMng.IsAllMatchPlayerMode())
                {
                    //全員がReadyの準備を完了させていたら終了

                    //サーバへデータを返信する処理
                    this.SendBoardInfo_submit(isPopWait);

                    //送信中フラグを消去する
                    this.isSendBoardInfo = false;

                    //コルーチンを終了する
                    break;
                }
            }

            yield return null;
        }
        while (this.isSendBoardInfo);
    }
    /// <summary>
    /// 全プレイヤーにボード配置情報を配布するメソッド
    /// </summary>
    private void SendBoardInfo_submit(bool isPopWait = true)
    {
        Debug.Log("[RPC]SendBoardInfo_submit - begin");

        foreach (List<BoardManager.stBOARD_STATUS> mapy in GameManagers.BoardList.tileList)
        {
            foreach (BoardManager.stBOARD_STATUS tile in mapy)
            {
                //NOTE:BoardManagerには境界部分にoutBoardが格納されているので、
                //送信側でoutBoardを送らないようにする
                if (tile.type == BoardManager.enBOARD_TYPE.outBoard)
                {
                    continue;
                }

                // One RPC is sent per tile. Three int arguments resolve to the RPC overload of
                // SendBoardInfo, not the public bool one. For example, if 36 of 100 tiles are
                // outBoard, 64 messages go out, followed by SendBoardInfoFix.
                photonView.RPC("SendBoardInfo", PhotonTargets.Others, (int)tile.pos.x, (int)tile.pos.y, (int)tile.type);
            }
        }

        //ボードの配置完了信号を各プレイヤーに投げつける
        photonView.RPC("SendBoardInfoFix", PhotonTargets.Others, isPopWait);
        Debug.Log("[RPC]SendBoardInfo_submit - end");
    }


    /// <summary>
    /// 各プレイヤーのプレイヤー情報の配置が完了した場合の動作
    /// </summary>
    private void AllReadyAction()
    {
        Debug.Log("AllReadyAction - begin");

        switch (GameManagers.Mode.GameMode)
        {
            case ModeManager.enGAME_MODE.readyStay:

                // Only the master starts the game or offers practice.
                if (IsMasterClient())
                {
                    //１人の場合は練習モードを可能とする。
                    int playerCount = playerListMng.GetEntrant(PlayerListManager.enENTRANT.player);
                    // Two or more human panels start the game on every client. With fewer, only
                    // this client shows the practice popup.
                    if (2 <= playerCount)
                    {
                        photonView.RPC("StartGame", PhotonTargets.All);
                    }
                    else
                    {
                        Debug.Log("練習モード開始メッセージの表示");
                        GameManagers.menu.AddBox(MenuManager.enMenu.popupPracticeInfo, isOnlyOne: true);
                    }

                }

                break;

        case ModeManager.enGAME_MODE.shufflePlayer:
                // Each ready round in shufflePlayer moves the mode to selectCard, and in
                // selectCard to movePopup.
                GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.selectCard;
                break;

            case ModeManager.enGAME_MODE.selectCard:
                GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.movePopup;
                break;
            // In roundResult and gameResult the mode stays unchanged.
            case ModeManager.enGAME_MODE.roundResult:

                break;

            case ModeManager.enGAME_MODE.gameResult:
                break;
            default:
                Debug.LogWarning("意図しないタイミングでのReadyActionがCallされました。Gamemode => " + GameManagers.Mode.GameMode);
                break;
        }



        Debug.Log("AllReadyAction - end");
    }
    /// <summary>
    /// プレイヤーのk準備がでいるかどうかをチェックし、準備OKならゲームを開始する
    /// </summary>
    private void CheckReady()
    {
        // Both conditions must hold: every panel is ready and the number of human panels equals
        // the number of players in the room. For example, 2 human panels in a 3-player room keep
        // waiting.
        bool isAllReady = playerListMng.CheckAllReady();
        int panelPlayerCount = playerListMng.GetEntrant(PlayerListManager.enENTRANT.player);
        int roomPlayerCount = PhotonNetwork.playerList.Length;
        Debug.Log("CheckReady - begin / isAllReady : " + isAllReady
            + " / panelPlayerCount = " + panelPlayerCount
            + " / roomPlayerCount = " + roomPlayerCount
            + " / panelPlayerCount = " + panelPlayerCount);


        if (isAllReady
            && panelPlayerCount == roomPlayerCount)
        {
            this.AllReadyAction();
        }
    }

    /// <summary>
    /// 本プレイヤーが部屋に居るかどうか取得
    /// </summary>
    /// <returns></returns>
    public bool IsRoomConnect()
    {
        Debug.Log("☆IsRoomConnect - その他、ネットワーク状態取得");


        bool isReturn = false;
        // Only the Joined state counts as being in a room.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            isReturn = true;
        }

        return isReturn;
    }
    /// <summary>
    /// マスターかどうか取得
    /// </summary>
    /// <returns></returns>
    public bool IsMasterClient()
    {
        bool isReturn = false;
        // Outside a room this returns false without reading isMasterClient.
        if (this.IsRoomConnect())
        {
            isReturn = PhotonNetwork.player.isMasterClient;
        }

        Debug.LogWarning("☆Master判定: " + isReturn + " name = " + PhotonNetwork.player.name);

        return isReturn;
    }


    /// <summary>
    /// 自分のPhotonIDを受領する
    /// </summary>
    /// <returns></returns>
    public int GetYouPhotonId()
    {
        return PhotonNetwork.player.ID;
    }


    /// <summary>
    /// プレイヤー情報の送信処理の制御情報
    /// </summary>
    public struct stPUBLISH
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="value"></param>
        private stPUBLISH(int value) : this()
        {
            // The argument is overwritten with -1, so all three counters start at -1 whatever is
            // passed. Because the constructor is private and nothing calls it, the publish field
            // starts with all three at 0.
            value = -1;
            this.playerCount = value;
            this.receiveCount = value;
            this.id = value;
        }


        /// <summary>
        /// プレイヤーセット送信ID
        /// </summary>
        public int id { get; private set; }

        /// <summary>
        /// プレイヤーセットの受信数
        /// </summary>
        public int receiveCount { get; private set; }

        /// <summary>
        /// プレイヤーセットの送信数
        /// </summary>
        public int playerCount { get; private set; }

        /// <summary>
        /// 「次」のプレイヤーセットの配布情報を格納する
        /// </summary>
        public void nextPublish(int player_count)
        {
            //アクセス名IDを１つインクリメントする
            this.id++;

            //受信数は0に戻す
            this.receiveCount = 0;

            //送信数は部屋にいる人数に変える
            this.playerCount = player_count;
        }
        public bool isComplete
        {
            get
            {
                // This compares the two counters. After nextPublish(3) it is false (0 against 3).
                // On a default struct it is true (0 against 0).
                return ( this.receiveCount == this.playerCount);
            }
        }
    }


    /// <summary>
    /// The list manager that every RPC reads from and writes to.
    /// </summary>
    public PlayerListManager playerListMng;

    public AudioClip connectSe;
    public AudioClip disConnectSe;
    public RoomBoard roomBoard;
    
    //メソッドの送信中はGameStateの遷移を制限する（全員の送信が終わるまで待機する。この間の動作はRPC以外は中断される。）
    bool isSendReady = false;
    /// <summary>
    /// Set while SendPlayerList_loop runs and cleared once it sends.
    /// </summary>
    bool isSendPlayerList = false;
    /// <summary>
    /// Set while SendBoardInfo_loop runs and cleared once the tiles are sent.
    /// </summary>
    bool isSendBoardInfo = false;



    /// <summary>
    /// Tracks the publish id and counts used by SendPlayerInfo_ready and ReceivePlayerInfo.
    /// </summary>
    public stPUBLISH publish;
}
