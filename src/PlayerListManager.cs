/*
 * Keeps the roster for a networked board game as a list of value-type player records, each with
 * its own UI panel, its dango counts, its chosen card (direction and depth), its entrant kind and
 * its Photon id. Players enter through AddPlayerPanel or CreatePlayerPanel. Card choices arrive
 * through SelectedMyCard, SetReady or SetCpuCard, and once CheckAllReady passes, the game moves to
 * the move popup; PlayerMove then hands the current mover's card to the board, and AddScore
 * applies what the mover landed on and reports when the game ends. Because stPLAYER_INFO is a
 * struct, each change is made on a copy that must be written back to playerList_mst by index.
 * Network ids are turned into list indexes by GetPhotonIdWithIndex, which returns -1 when no entry
 * matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerListManager : MonoBehaviour
{

    /// <summary>
    /// roundMng.roundAdmin.move.now and trun.now are used directly as indexes into playerList_mst,
    /// so reordering the list changes which player those counters point at.
    /// </summary>
    public BoardManager boardMng;
    public RoundManager roundMng;

    public stPARTS playerParts;
    /// <summary>
    /// PopupMove looks for a TrunCardTask on this object to show the chosen card, and does nothing
    /// if there is none.
    /// </summary>
    public GameObject trunCardObject;
    public bool isGameEnd;
    public IconList iconList;
    public AudioClip shufflePanelSe;
    public GameObject[] emotPrefab;
    
    
    /// <summary>
    /// This value is copied into each record and applied as the panel's RectTransform offsetMax;
    /// the default (0,45) raises the panel's top edge by 45 units.
    /// </summary>
    public Vector2 panelSize = new Vector2(0.0f, 45.0f);
	/// <summary>
	/// This is the number of three-colour sets each player starts with, and the count
	/// ResetPlayerInfo restores; AddScore ends the game when a change brings a player's count to 0
	/// or to 4.
	/// </summary>
	public int defaultColorsCount = 3;
    /// <summary>
    /// SetSupplement overwrites both turn supplements, so these initial values of 3 only hold until
    /// it runs.
    /// </summary>
    public int addDangosWithTurn = 3;
    public int addEnemysWithTurn = 3;

    /// <summary>
    /// The indexer returns a copy of a record, so updates are made on a local and stored back with
    /// playerList_mst[i] = copy. Loops that write back iterate over ToArray(), because setting an
    /// element through the List indexer invalidates a foreach running over the same list.
    /// </summary>
    public List<stPLAYER_INFO> playerList_mst = new List<stPLAYER_INFO>();

	public struct stTEST
	{
		public int	i;
		private int	b;
		Transform	trans;
		
		//コンストラクタ
		public stTEST( int id )
		{
			i = id;
			b = 0;
			trans = null;
		}
	}

	public enum enCHAR_ICON
	{
		none,
		oyaji,
		kuma1,
		kuma2,
		kuma3,
	}
	
	/// <summary>
	/// Serializable so the inspector can fill it in: prefab is the panel instantiated for each
	/// player and contents is the parent transform it is placed under.
	/// </summary>
	[System.Serializable]
	public struct stPARTS
	{
		public GameObject prefab;
		public Transform contents;
	}

	/// <summary>
	/// none (-1) means no card has been chosen. The other four values, 0..3, are cast by number to
	/// BoardManager.enCHAR_DIR and also index the first dimension of cards. A zero-initialised
	/// record holds up, not none.
	/// </summary>
	public enum enDIR
	{
		none = -1,
		up,
		right,
		down,
		left,
	}

	/// <summary>
	/// cpu is value 0, so a zero-initialised record counts as a CPU; GetEntrant treats spector as
	/// "count everyone".
	/// </summary>
	public enum enENTRANT
	{
		cpu,
		player,
		spector,
	}

	//プレイヤー情報構造体
	public struct stPLAYER_INFO
	{
		//コンストラクタ
		public stPLAYER_INFO( int index, int photon_id = -1, string name = "(noname)", enENTRANT entrant = enENTRANT.cpu ) : this()
		{
			// Chaining to this() zeroes every auto-property before the assignments; dir none and
			// depth -1 start the record in the not-ready state.
			this.id				= index;
			this.photonId		= photon_id;
			this.name			= "(noname)";
			this.entrant		= entrant;
			this.iconID			= enCHAR_ICON.none;
			this.dir			= enDIR.none;
			this.depth			= -1;
		}

		/// <summary>
		/// id is the record's position after sorting, and isHost simply compares it to 0, so
		/// whichever entry is first after a shuffle or ReSortId counts as host. Outside the
		/// constructor, only AddPlayer and SetId change it.
		/// </summary>
		public int 				id { get; private set; }				//Listにあるオブジェクトの配列番号
		public int				photonId { get; private set; }			//photonNetworkが設定したID
		public string			name { get; set; }
		public Transform		panelTrans { get; set; }
		public enCHAR_ICON		iconID { get; set; }
		public enENTRANT		entrant { get; set; }
		public int				modeReceive { get; set; }			//Photonにより受信したモード

		public int				randId { get; private set; }
		public int				sortId { get; private set; }
		public int				pinkCount { get; set; }
		public int				whiteCount { get; set; }
		public int				greenCount { get; set; }
		public int				colorsCount { get; set; }

		/// <summary>
		/// cards is indexed [direction][depth]; LostCard needs it allocated with a row for the
		/// chosen direction and an element at the chosen depth.
		/// </summary>
		public bool[][]			cards;
		public bool				isCPU { get{ return( entrant == enENTRANT.cpu ); } }					//CUPプレイヤーである場合True
		public bool				isHost { get{ return( id == 0 ); } }									//部屋主である場合True
		/// <summary>
		/// Readiness depends on dir alone; depth is not checked, so a record with a direction set
		/// and depth -1 still reads as ready.
		/// </summary>
		public bool				isReady { get{ return( dir != enDIR.none ); } }						//行動選択完了状態
		public bool				isYouPlayer { get; set; }											//自身のプレイヤーである場合
        public PlayerBoard      playerBoard { get; set; }
        public Vector2          panelSize { get; set; }

		public enDIR			dir;
		public int				depth;

        /// <summary>
        /// PlayerListShuffle sorts on this sum; for example pink 2, white 1 and green 0 give 3.
        /// </summary>
        public int              DangoSum { get { return pinkCount + whiteCount + greenCount; } }


		//ソート認識用の値をランダム化させる
		public int SetRandId()
		{
			// Integer Random.Range excludes its maximum, so randId falls in 0..9999. The value is
			// stored on the record and also returned so the caller can log it.
			randId = UnityEngine.Random.Range( 0, 10000 );

			return randId;
		}
		public void UpdateInfo()
		{
		}

		//ゲームオブジェクトの生成
		public void AddPlayer( stPARTS pl_info, int id, int photonId, string name, int colorsCount, enCHAR_ICON icon, enENTRANT entrant, Vector2 size_panel, bool is_you_player )
		{
			// Fills the record first and then builds its panel. The existing-panel check only
			// logs, so a second call creates another panel object, and the record keeps a
			// reference to the newest one only.
			Debug.LogWarning("AddPlayer - begin");
			if (playerBoard) { Debug.LogWarning("AddPlayer - 既に生成済みです"); }

			//--(playerInfo情報更新)
			//-- 要素番号、プレイヤー情報、コインを要求する
			this.id				= id;												//Listにあるオブジェクトの配列番号
			this.photonId		= photonId;											//photonNetworkが設定したID
			this.name 			= name;												//ニックネーム	GameManagersに設定されているものを反映させる
			this.iconID			= icon;												//アイコンのID
			this.dir			= enDIR.none;
			
			resetDangos( colorsCount );
			this.entrant		= entrant;

            this.panelSize      = size_panel;
			this.isYouPlayer	= is_you_player;
			
			// -1 means no mode has been received yet; IsAllMatchPlayerMode compares this value
			// across human players, so a new entry does not match players who already report a
			// real mode.
			this.modeReceive	= -1;

			this.CreatePlayerBoard( pl_info );
			return;
		}
	
	
		//GameObjectの再生成
		public GameObject CreatePlayerBoard( stPARTS pl_info )
		{
            // Instantiates the prefab under contents and stores panelTrans and playerBoard on this
            // struct value. Because this changes the value itself, the caller has to store the
            // updated copy back in the list for those references to persist.
            Debug.LogWarning("PlayerPanel[" + this.id + "]の追加");
			GameObject playerPanelObj = GameManagers.menu.CreateGuiObject( pl_info.prefab, pl_info.contents );
			this.panelTrans = playerPanelObj.transform;
			
			RectTransform rect = playerPanelObj.GetComponent<RectTransform> ();
			if (rect)
			{
                // pivot.y = id + 1: id 0 gives 1, which puts the top edge on the anchored
                // position, and id 2 gives 3, which places the rect two panel heights lower.
                // Panels therefore stack downward in id order.
                rect.offsetMax = panelSize;
                Vector2 pivot = rect.pivot;
                pivot.y = this.id + 1;
                rect.pivot = pivot;
            }
            this.playerBoard = playerPanelObj.GetComponent<PlayerBoard>();
			// The local user's panel is tinted light green so it stands out from the others.
			if ( this.isYouPlayer ) { playerPanelObj.GetComponent<Image>().color = new Color( 0.7f, 0.98f, 0.7f, 0.9f ); }	//自身である場合着色する
			this.playerBoard.playerTask = this;
			return playerPanelObj;
		}
		
		/// <summary>
		/// Sets the number of completed sets to the argument and zeroes the three loose colour
		/// counts; AddPlayer and ResetPlayerInfo both start players this way.
		/// </summary>
		public void resetDangos( int colors_count )
		{
			colorsCount = colors_count;
			greenCount = 0;
			whiteCount = 0;
			pinkCount = 0;
		}
		
		/// <summary>
		/// Updates the record and, when a panel exists, the panel's CPU display; the caller still
		/// has to store the record copy back in the list.
		/// </summary>
		public void ChangeEntrant( enENTRANT ent )
		{
			bool isCpu = ( ent == enENTRANT.cpu ) ? true : false;
			this.entrant = ent;
			if (this.playerBoard)
			{
				playerBoard.SetCpu( isCpu );
			}
			Debug.LogWarning("Struct内ChangeEntrant / entrant = " + ent + ", this.entrant = " + this.entrant );
		}

		/// <summary>
		/// With no direction chosen it only logs; otherwise it clears cards[dir][depth], so depth
		/// must be a valid index at that moment.
		/// </summary>
		public void LostCard()
		{
			if ( dir == enDIR.none ) { Debug.LogWarning("LostCard == none "); return; }
			cards[(int)dir][depth] = false;
		}

		/// <summary>
		/// Calls playerBoard.SetReady directly, so the record needs a panel; ResetAllReady calls
		/// this for each entry.
		/// </summary>
		public void ResetReady()
		{
			dir = enDIR.none;
			depth = -1;
			playerBoard.SetReady( false );
		}
		


		/// <summary>
		/// A write-only setter that reaches the private id setter from outside the struct and logs
		/// the old and new values; ReSortId and PlayerListShuffle use it to renumber entries to
		/// their list positions.
		/// </summary>
		public int SetId { set
			{
				int old = id;
				id = value;
				UnityEngine.Debug.Log("playerList_ID変更 : " + old + " => " + id);
			} }
	}

	// Use this for initialization
	void Start () {
        // Registers the local user once at startup: with the Photon player id when already in a
        // room, otherwise with -1.
        string player_name = SaveLoad.Data.playerInfo.name;
        // 開始時点でルームに入っている場合は、起動ユーザーをPlayerListに登録
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            AddPlayerPanel(PhotonNetwork.player.ID, player_name, enENTRANT.player); 
        }
        else
        {
            AddPlayerPanel(-1, player_name, enENTRANT.player); // 起動時のPlayerリスト作成の場合
        }
    }

    // Update is called once per frame
    void Update () {

        // Pressing U reruns the random CPU card choice for the current round.
        if (Input.GetKeyDown(KeyCode.U))
        {
            SetCpuCard(true);
        }
    }



    /// <summary>
    /// Checks the current mover unless a non-negative index is passed. It returns true only when
    /// pink, white and green are each at least 1, which is what a getColors exchange consumes.
    /// </summary>
    public bool IsGetColorsCheck(int player_id = -1)
    {
        int id = roundMng.roundAdmin.move.now; //-- カレントプレイヤー
        bool ret = false;
        if (player_id >= 0) { id = player_id; }
        stPLAYER_INFO player = playerList_mst[id];
        if (player.pinkCount > 0 && player.whiteCount > 0 && player.greenCount > 0)
        {
            ret = true;
        }
        return ret;
    }

    //-- プレイヤーのスコア計算関数（ゲーム終了条件を満たした場合はTrue）
    public bool AddScore(BoardManager.enBOARD_TYPE dango_type, Transform dang_trans = null)
    {
        //-- 移動したキャラクターidセット
        int id = roundMng.roundAdmin.move.now; //-- カレントプレイヤー
        // Works on a copy of the moving player's record and stores it back after the panel
        // refresh. The square type decides the change; then, if the set count changed, a message
        // is posted, and reaching 0 (loss) or 4 (win) ends the game.
        int kumaIdByColor = 0;

        stPLAYER_INFO player = playerList_mst[id];
        bool bLoseDango = false;
        bool bWinDango = false;
        bool bDangoGet = false;
        bool bGameEnd = false;
        bool bLoseKuma = false;
        // The set count is saved before the switch, so messages and the end check fire only when
        // this call changed it.
        int nPrevColorsCount = player.colorsCount;

        DangoAction.enESCAPE_SPRITE darkSprite = DangoAction.enESCAPE_SPRITE.none;
        switch (dango_type)
        {
            // The three colour squares and kushi leave darkSprite at none, so they trigger no GUI
            // escape effect.
            case BoardManager.enBOARD_TYPE.pink:
                player.pinkCount++;
                break;
            case BoardManager.enBOARD_TYPE.white:
                player.whiteCount++;
                break;
            case BoardManager.enBOARD_TYPE.green:
                player.greenCount++;
                break;
            case BoardManager.enBOARD_TYPE.kuma1:
                darkSprite = DangoAction.enESCAPE_SPRITE.pink;
                player.colorsCount--;
                darkSprite = DangoAction.enESCAPE_SPRITE.colors;
                bLoseKuma = true;
                break;
            // A green loss falls back to losing a whole set. For example, green 0 and colors 2
            // become colors 1, the sprite switches to colors, and the "one left" message is shown.
            case BoardManager.enBOARD_TYPE.mame1:
                darkSprite = DangoAction.enESCAPE_SPRITE.green;
                if (player.greenCount > 0) { player.greenCount--; }
                else if (player.colorsCount > 0) { player.colorsCount--; darkSprite = DangoAction.enESCAPE_SPRITE.colors; }
                break;
            case BoardManager.enBOARD_TYPE.yuki1:
                darkSprite = DangoAction.enESCAPE_SPRITE.white;
                if (player.whiteCount > 0) { player.whiteCount--; }
                else if (player.colorsCount > 0) { player.colorsCount--; darkSprite = DangoAction.enESCAPE_SPRITE.colors; }
                break;
            case BoardManager.enBOARD_TYPE.kushi:
                player.colorsCount++;
                break;
            // This decrement has no lower guard; from 1 set it reaches 0, which ends the game as a
            // loss.
            case BoardManager.enBOARD_TYPE.outBoard:
                player.colorsCount--;
                bLoseKuma = true;
                break;
            // For example, pink 1, white 1, green 1 and colors 3 become 0, 0, 0 and 4, which sets
            // bDangoGet, bWinDango and bGameEnd.
            case BoardManager.enBOARD_TYPE.getColors:
                Debug.Log("AddScore-各色団子を揃えた");
                player.pinkCount--;
                player.whiteCount--;
                player.greenCount--;
                player.colorsCount++;
                bDangoGet = true;
                break;
        }

        //==( GUI Effect )
        if ( (bool)dang_trans && darkSprite != DangoAction.enESCAPE_SPRITE.none )
        {
            DangoAction guiDango = dang_trans.GetComponent<DangoAction>();
            if (guiDango) { guiDango.EscapeUpdate(darkSprite); }
        }

        if (nPrevColorsCount != player.colorsCount)
		{
			string debugText = string.Empty;
			// Counts of 2, or above 4, show no message; only 0 and 4 set the end flags.
			switch ( player.colorsCount )
			{
			case 0:
				debugText = player.name + "さんの三色団子が失くなりました…";
				bGameEnd = true;
                bLoseDango = true;
				break;
			case 1:
				debugText = player.name + "さんの三色団子が残り 1つ です！";
				break;
			case 3:
				debugText = player.name + "さん、リーチです！";
				break;
			case 4:
				debugText = player.name + "さんの三色団子が 4つ になりました！";
                    bWinDango = true;
				bGameEnd = true;
				break;
			}

			if ( debugText != string.Empty )
			{
				GameManagers.menu.Message.AddMessage( debugText, PopMessageManager.enICON_MESSAGE.information, 4.0f );
            }
		}

		Debug.Log ("pink団子" + player.pinkCount);
        // The panel is refreshed from the updated copy before that copy replaces the list entry.
        player.playerBoard.DangoUpdate(player);
        playerList_mst[id] = player;

        // Statistics are saved only outside practice. IsThisMoveMyPlayer is checked first, and the
        // "other" counters apply only when that fails and IsThisTurnMyPlayer holds; for the mover,
        // a set exchange or a lost set adds nothing.
        if (!this.boardMng.isPractice)
        {
            if (this.boardMng.IsThisMoveMyPlayer())
            {
                if (bDangoGet) { ;}
                if (bLoseKuma) { ;}
                if (bWinDango) { SaveLoad.Data.playerInfo.endGetsTotal++; }
                if (bLoseDango) { SaveLoad.Data.playerInfo.endLostTotal++; }
            }
            else if (this.boardMng.IsThisTurnMyPlayer())
            {
                if (bDangoGet) { SaveLoad.Data.playerInfo.otherGetsTotal++; }
                if (bLoseKuma) { SaveLoad.Data.playerInfo.otherLostTotal++; }
                if (bWinDango) { SaveLoad.Data.playerInfo.otherEndGetsTotal++; }
                if (bLoseDango) { SaveLoad.Data.playerInfo.otherEndLostTotal++; }
            }
        }

        // isGameEnd is only ever set to true here; callers get the same result from the return
        // value.
        if (bGameEnd) {
            Debug.Log("AddScore - ゲーム終了条件を満たした");
            this.isGameEnd = true;
        }
		return( bGameEnd );
	}

	/// <summary>
	/// Looks the player up by Photon id and redraws that panel's dango display; an unknown id only
	/// logs.
	/// </summary>
	private void UpdatePlayerMode( int photon_id )
	{
		int index = GetPhotonIdWithIndex( photon_id );
		if (index <= -1)
        {
            Debug.LogWarning("PlayerListManager - UpdatePlayerMode - 指定のphoton_idが見つかりませんでした。処理を中断します。");
        	return;
		}

		stPLAYER_INFO player = playerList_mst[ index ];
        player.playerBoard.DangoUpdate(player);
        
		Debug.LogWarning("UpdatePlayerMode - Mode再確認 => " + playerList_mst[ index ].modeReceive );
		return;
	}

	//===( カード選択（指定座標） )

    public void SelectedMyCard(int photon_id, enDIR dir, int depth)
    {
        // Stores the card on the matching record, or on index 0 when the Photon id is unknown.
        // Once every non-CPU entry has a direction, the game mode switches to movePopup.
        Debug.Log("SelectedMyCard - カード選択処理 begin");

        int id = GetPhotonIdWithIndex(photon_id);
        if (id < 0) { id = 0; }

        stPLAYER_INFO mst_temp = playerList_mst[id];
        mst_temp.dir = dir;
        mst_temp.depth = depth;
        playerList_mst[id] = mst_temp;


        bool isAllReady = CheckAllReady();
        if (isAllReady)
        {
            GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.movePopup;
        }

        Debug.Log("SelectedMyCard - カード選択処理 end");
    }

    /// <summary>
    /// Shows the current mover's stored card through the TrunCardTask fade-in, passing the
    /// direction as its numeric value.
    /// </summary>
    public void PopupMove()
    {

        BoardManager.enCHAR_DIR moveDir = (BoardManager.enCHAR_DIR)GetPlayerDir();
        int moveDepth = GetPlayerDepth();
        string debugText = "Move => " + moveDir + " " + moveDepth;

        TrunCardTask trunTask = trunCardObject.GetComponent<TrunCardTask>();
        if (trunTask)
        {
            trunTask.CardFadein((int)moveDir, moveDepth);
        }
    }

    //現在の移動順番のプレイヤーを移動させる
	public void PlayerMove()
	{
        // 現在のプレイヤー
        int moveId = roundMng.roundAdmin.move.now;
        // The stored enDIR is reinterpreted by number as a board direction. The panel marks the
        // card as used before the board starts moving the player.
        BoardManager.enCHAR_DIR moveDir = (BoardManager.enCHAR_DIR)playerList_mst[moveId].dir;
        int moveDepth = playerList_mst[moveId].depth;
		Debug.Log("MovePlayer["+ moveId + "]" + moveDir + " , " + moveDepth);

        playerList_mst[moveId].playerBoard.panelInfo.UseCard( (int)moveDir, moveDepth);
        boardMng.MovePlayer_Start(moveDir, moveDepth);
	}

	
	/// <summary>
	/// Picks cards in turn order starting at trun.now, going round the list once. When isRandom is
	/// set, each pick comes from boardMng.GetCpuMove, based on where the previous picks leave the
	/// moyai. Only records whose entrant is cpu are stored back.
	/// </summary>
	public void SetCpuCard( bool isRandom = true )
	{
		int trun_start = 0;
		// The body runs at most 10 times, so with more than 10 entries the later ones are not
		// visited.
		int loop = 10;		//無限ループ対策
		Vector2 next_moyai = new Vector2( -2, -2 );
		trun_start = roundMng.roundAdmin.trun.now;
		Debug.Log("SetCpuCard - bigin : start = " + trun_start);
		Vector2 pos_moyai = boardMng.GetMoyajiPos;

        this.boardMng.ImageTile_init();
        do
		{
			stPLAYER_INFO mst = playerList_mst[trun_start];
            if (isRandom)
            {
                next_moyai = this.boardMng.GetCpuMove(pos_moyai, false, trun_start);
                mst.dir = (enDIR)(int)next_moyai.x;
                mst.depth = (int)next_moyai.y;

                Debug.LogWarning("SetCpuCard : " + mst.dir + ", " + mst.depth);
                if ((int)mst.dir < 0 || mst.depth < 0) {
                    Debug.LogError("★CPUカード選択時, 例外の値が代入されました. - SetCpuCard");
                }

                // The position keeps accumulating for each visited player, human ones included, so
                // every later pick is planned from where the earlier ones lead.
                pos_moyai += this.boardMng.GetMoyajiMove((int)mst.dir, mst.depth);
                this.boardMng.SetImageTileMove((int)mst.dir, mst.depth);
            }
            else
            {
                mst.dir     = enDIR.right;
                mst.depth   = 1;
            }
            if (mst.isCPU ) {
                Debug.LogWarning("CPU座標を格納します. - SetCpuCard");
                playerList_mst[trun_start] = mst;
            }

            Debug.LogWarning("SetCpuCard - mst[ " + trun_start + " ] = " + playerList_mst[trun_start].dir + ", " + playerList_mst[trun_start].depth);

            // With 4 entries and trun.now 2 the visits go 2, 3, 0, 1; the index then wraps back to
            // 2 and the loop breaks.
            trun_start++;
			trun_start %= playerList_mst.Count;

			if ( trun_start == roundMng.roundAdmin.trun.now )
			{
                Debug.LogWarning("最初のプレイヤーに戻った, " + trun_start );
                //次のプレイヤーが存在しなかった場合（最初のプレイヤーに帰ってきてもまだ座標が決まっていない場合は無限ループなので中断する）
                break;
			}
			//---- (無限ループ対策)
			//変数ループ回数の設定値を使用して、無限ループを回避する。
		} while ( --loop > 0 );

		//==( debug )
		Debug.LogWarning("SetCpuCard - 全plの状態表示 begin");

		foreach (stPLAYER_INFO player in playerList_mst )
		{
			Debug.LogWarning("mst[ " + trun_start + " ] dir = " + player.dir + ", depth = " + player.depth + "");

			trun_start++;
		}
        Debug.LogWarning("SetCpuCard - 全plの状態表示 end");
    }

	/// <summary>
	/// GetPlayerDir and GetPlayerDepth read the card stored for the player at move.now.
	/// </summary>
	private int GetPlayerDir()
	{
        int id = roundMng.roundAdmin.move.now;
        int move = (int)playerList_mst[ id ].dir;
		return( move );
	}

    private int GetPlayerDepth()
	{
        int id = roundMng.roundAdmin.move.now;
        int depth = playerList_mst[id].depth;
		return( depth );
	}

	//--全プレイヤー情報の初期化----
	public void ResetPlayerInfo() //Reset generate
	{
		// Gives every player the default set count with zeroed colours and redraws each panel; it
		// requires every entry to have a panel.
		int i = 0;

        Debug.Log("プレイヤー情報を初期化します。");

		foreach (stPLAYER_INFO player in playerList_mst.ToArray() ) 
		{
            stPLAYER_INFO player_temp = player;
			player_temp.resetDangos( this.defaultColorsCount );
            player_temp.playerBoard.DangoUpdate(player_temp);
            playerList_mst[i] = player_temp;
            i++;
		}
		
		return;
	}



	//=====( Readyの操作 )


	//Readyをセットし、Photon通信にてシェアリング
	public void SetReady( int photon_id, int dir, int depth)
	{
		//指定したIDを検索
		int select = GetPhotonIdWithIndex( photon_id );

		//見つかった場合のみ
		if ( select >= 0 )
		{
			// The record is stored back before the panel update, and the panel is a shared
			// reference, so updating it from the local copy is enough.
			stPLAYER_INFO player = playerList_mst[ select ];
			player.dir = (enDIR)dir;
			player.depth = depth;
			playerList_mst[select] = player;

			// A direction of 0 or more lights the ready marker; -1 clears it.
			bool is_ready = ( (int)dir >= 0 ) ? true : false;
			player.playerBoard.SetReady( is_ready );

        } else
		{ 	//存在していない場合・・・
			Debug.LogWarning("指定したIDがプレイヤーリストに存在しません。ID=" + photon_id ); 
		}
		return;
	}

	/// <summary>
	/// Clears each player's card back to none/-1 and turns off the ready marker.
	/// </summary>
	public void ResetAllReady()
	{
		int i = 0;
		foreach (stPLAYER_INFO player in playerList_mst.ToArray() )
		{
            stPLAYER_INFO player_temp = player;
            player_temp.ResetReady();               //リセットする
			playerList_mst[i] = player_temp;
			i++;
		}
    }

	/// <summary>
	/// CPU entries are skipped, but spectators are not. An empty list, or one with only CPUs,
	/// returns true.
	/// </summary>
	public bool CheckAllReady()
	{
		bool isReady = true;
		int i = 0;
		foreach (stPLAYER_INFO player in playerList_mst )
		{
			//CPUプレイヤーはスキップ
			if ( player.entrant == enENTRANT.cpu ) continue;

			//一人でも準備が完了していない場合
			if ( ! player.isReady )
			{
				isReady = false;
			}
			Debug.Log( i++ + ": ready = " + player.isReady + "/ " + player.dir + ", " + player.depth );
		}
		return (isReady);
	}
	
	//====( プレイヤーリストの操作 )
	//プレイヤーパネルを生成
	public stPLAYER_INFO AddPlayerPanel( int photon_id, string player_name, enENTRANT entrant = enENTRANT.cpu )
	{
		// Builds a fresh record and its panel, then inserts it and re-sorts the list by id.
		var pl = new stPLAYER_INFO();
		int default_char = (int)enCHAR_ICON.none;	//DefaultIcon
		Debug.Log("AddPlayerPanel - begin DefColorsCount = " + this.defaultColorsCount + " ent = " + entrant );

		//-- 自身のプレイヤーであるか判定
		bool isFakeTimmer = false;
		// The new entry is marked as the local user's when its Photon id matches the id from
		// BoardPhotonMng; without that manager it never is.
		if (GameManagers.BoardPhotonMng != null) { isFakeTimmer = (photon_id == GameManagers.BoardPhotonMng.GetYouPhotonId()); }

		// GetEntrant() with its default counts every entry, so the new id equals the current list
		// length; with two entries the new record gets id 2, and sorting by id keeps it last.
		pl.AddPlayer( this.playerParts, GetEntrant(), photon_id, player_name, this.defaultColorsCount
			, (enCHAR_ICON)default_char, entrant, this.panelSize, isFakeTimmer );
		
		playerList_mst.Add( pl );
		playerList_mst.Sort((info1, info2) => (info1.id - info2.id) );
		return pl;
	}

    /// <summary>
    /// Rebuilds the panel for a record received from elsewhere, appends the record, and optionally
    /// starts the panel's isFadeIn animation.
    /// </summary>
    public void CreatePlayerPanel(stPLAYER_INFO player_info, bool isFadeIn = false)
    {
        Debug.Log("CreatePlayerPanel - begin");

        player_info.panelSize = this.panelSize;
        player_info.CreatePlayerBoard(playerParts);   //ReCreate GameobjClp

        this.playerList_mst.Add(player_info);


        if (isFadeIn)
        {
            //-- (フェードインボタンをパネルのAnimatorに登録)
            Animator playerPanelAnime = player_info.playerBoard.GetComponent<Animator>();
            if (playerPanelAnime) { playerPanelAnime.SetBool("isFadeIn", true); }
        }

        // This has to run after the record is added, because IconUpdate finds the record by Photon
        // id in the list and takes the first match.
        IconUpdate(player_info.photonId, (int)player_info.iconID);
        player_info.playerBoard.DangoUpdate(player_info);
        Debug.Log("CreatePlayerPanel - end");
    }

    /// <summary>
    /// Rebuilds panels for all existing records in list order; an empty list only logs a warning.
    /// </summary>
    public void CreatePlayerPanel(bool isFadeIn = false)
	{
        Debug.Log("CreatePlayerPanel（All） - begin");
		
        if (this.playerList_mst.Count <= 0)
        {
            Debug.LogWarning("警告：プレイヤーリストが準備されていません。");
        }

        int num = 0;
		foreach ( stPLAYER_INFO player in this.playerList_mst.ToArray() ) 
		{
			Debug.LogWarning( num + "★ myPlayerList.colorsCount" + player.colorsCount );
			player.CreatePlayerBoard( playerParts );   //ReCreate GameobjClp
            playerList_mst[num] = player;

            if (isFadeIn)
            {
                //-- (フェードインボタンをパネルのAnimatorに登録)
                Animator playerPanelAnime = playerList_mst[num].playerBoard.GetComponent<Animator>();
                if (playerPanelAnime) { playerPanelAnime.SetBool("isFadeIn", true); }
            }
            IconUpdate(player.photonId, (int)player.iconID);


            num++;
        }

        Debug.Log("CreatePlayerPanel（All） - end");
    }
	
	//-- プレイヤーリスト（UI）の削除
	public void DeletePlayerPanel( bool isClear = true )
	{
		// Destroys each panel and drops its icon and GUI references first; Unity's Destroy takes
		// effect at the end of the frame.
		foreach (stPLAYER_INFO player in this.playerList_mst ) 
		{
			Debug.Log ("playerList_value.panelTrans" + player.panelTrans);
			if ( player.panelTrans )
			{
				player.playerBoard.panelInfo.playerIcon = null;
				player.playerBoard.panelInfo = new PlayerBoard.stGUIS();
				
				Destroy(player.panelTrans.gameObject);
			} else
			{
				Debug.LogWarning("★panelTransが見つかりません! DeletePlayerPanel");
			}
		}
        // Passing false keeps the records, so that shuffles and fades can rebuild panels for the
        // same players.
        if (isClear) {
            playerList_mst.Clear();
        }
    }


    //-- プレイヤーリストからパネルの削除
    public void DeletePlayerPanel( int id, bool isPhotonId = false )
	{
		// Removes one record and its panel, either by list index or, with isPhotonId, by
		// converting the Photon id to an index first.
		Debug.Log ("DeletePlayerPanel begin/ id:" + id + "/ isPhotonId" + isPhotonId);
		bool isDelete = false;
		int iDeleteId = id;

        if ( isPhotonId ) { iDeleteId = GetPhotonIdWithIndex( id ); }	//photonIdの場合はIndexに変換する

        Debug.Log("iDeleteId => " + iDeleteId);
        Destroy( playerList_mst[iDeleteId].panelTrans.gameObject );
		playerList_mst.RemoveAt( iDeleteId );
        return;
	}

	
	//-- プレイヤーパネルのフェードイン/フェードアウト----{{
	public IEnumerator PlayerPanelFade( bool isFadeIn, bool isWait = false )
	{
		// A coroutine that handles one list entry per step. With isWait it yields until 0.2 s pass
		// between steps, so four panels appear over about 0.8 s; without it, the whole loop
		// finishes in the frame it starts.
		List<stPLAYER_INFO> plPanel = new List<stPLAYER_INFO>();
		float interval = 0.2f;
		float nextTime = interval;
		int iCount = 0;
		string strValue = string.Empty;

		plPanel.Clear();
		int index = 0;
		foreach ( stPLAYER_INFO myPlayerList in playerList_mst.ToArray() )
		{
			plPanel.Add( myPlayerList );
			if ( ! isFadeIn )
			{
				myPlayerList.playerBoard.panelInfo = new PlayerBoard.stGUIS();
				playerList_mst[ index ] = myPlayerList;
				index++;
			}
		}

		while ( true )
		{
			nextTime -= Time.deltaTime;
			if ( nextTime > 0.0f && isWait )
			{
				yield return null;
				continue;
			}

			nextTime = interval;
			// Reads the entry at iCount, so the list needs at least one entry by this point.
			stPLAYER_INFO myPlPanel = playerList_mst[ iCount ];
			if ( isFadeIn )
			{
				Debug.LogWarning("フェードイン！！ - begin");
				if ( playerList_mst.Count <= 0 )
				{
					Debug.LogWarning("警告：プレイヤーリストが準備されていません。");
				}
				myPlPanel.CreatePlayerBoard( playerParts );
				myPlPanel.playerBoard.DangoUpdate( myPlPanel );
				if ( shufflePanelSe ) { GameManagers.Sound.PlayAudio_ready( shufflePanelSe ); }
				playerList_mst[ iCount ] = myPlPanel;
				if ( isWait ) { strValue = "isFadeIn"; }
				IconUpdate( myPlPanel.photonId, (int)myPlPanel.iconID );
			}
			else if ( myPlPanel.panelTrans )
			{
				// Fading out calls DeletePlayerPanel(false), which removes every panel at once
				// while keeping the records.
				Debug.LogWarning("フェードアウト！！");
				DeletePlayerPanel( false );
			}
			else
			{
				Debug.LogWarning("panel存在せず！！");
				strValue = string.Empty;
			}

			if ( strValue != string.Empty )
			{
				//-- (フェードインをパネルのAnimatorに登録)
				Animator anime = playerList_mst[ iCount ].playerBoard.GetComponent<Animator>();
				if ( anime ) { anime.SetBool( strValue, true ); }
			}

			iCount++;
			if ( iCount >= playerList_mst.Count ) { break; }
		}
	}
	
	/// <summary>
	/// Renumbers each id to its current list position, so isHost then refers to the first entry.
	/// </summary>
	public void ReSortId()
	{
		int index = 0;
		foreach (stPLAYER_INFO player in playerList_mst.ToArray() )
		{
			stPLAYER_INFO player_temp = player;
			player_temp.SetId = index;
            playerList_mst[index] = player_temp;
			index++;
		}
		return;
	}
	
	
	
	//その番号のIDのエントランスを変更する
	public void ChangeEntrant( int photon_id, enENTRANT entrant )
	{
		// Changes one player's entrant through the struct method and stores the copy back; an
		// unknown Photon id only logs.
		int index = -1;

		//指定したIDを検索
		bool isTransformed = false;
		index = GetPhotonIdWithIndex( photon_id );

		//見つからなかった場合は中断
		if ( index < 0 )
		{
			Debug.LogWarning("Entrantの値を変更しようとしましたが、photon_idが見つかりませんでした。");
			return;
		}
		
		stPLAYER_INFO player = playerList_mst[ index ];	
		player.ChangeEntrant( entrant );
		playerList_mst[ index ] = player;
		Debug.LogWarning("変更後：ChangeEntrant / entrant = " + entrant + ", photon_id = " + photon_id + ", id = " + index + ", playerList_mst[ id ].entrant = " + playerList_mst[index].entrant );
	}
	
	//--アイコン----

	public void IconUpdate( int photon_id, int icon_id )
	{
		// Uses icon_id directly as an index into iconList.iconSprite, so it must be within that
		// array; it stores the id and shows the sprite on the panel.
		Debug.LogWarning("PlayerListManager - IconUpdate - begin " + photon_id + ":" + icon_id );
		int index = GetPhotonIdWithIndex( photon_id );
		if ( index < 0 ) { Debug.LogWarning("IconUpdate - ★photonIdが見つかりません。処理を中断します。 photon_id => " + photon_id); return; }

		Sprite icon = this.iconList.iconSprite[ icon_id ];
		stPLAYER_INFO player = playerList_mst[ index ];
		player.iconID = (enCHAR_ICON)icon_id;
		player.playerBoard.IconUpdate( icon );
		playerList_mst[index] = player;
		return;
	}
	
	//-- プレイヤーリスト内でEntrantの要素数を足す
	public int GetEntrant( enENTRANT entrant = enENTRANT.spector )
	{
		// With spector, the check passes for every entry. For example, two players and one CPU
		// give 3 by default and 1 for cpu.
		int ent = 0;
		//---- (PlayerLIstで参加人数と観戦者を分けているので、変更する場合は"playerList_mst"で処理を書く事！)
		foreach ( stPLAYER_INFO player in playerList_mst )
		{
			Debug.Log ( player.photonId + " ] GetEntrant = " + player.entrant );
			Debug.Log ( entrant + "の数 ＝＞ " + player.entrant );
			if ( entrant == enENTRANT.spector || player.entrant == entrant )
			{
				ent++;
			}
		}
		Debug.Log (entrant + "の数 ＝＞\u3000" + ent);
		return( ent );
	}

	//++ PhotonにPLayerModeを共有する
	public void SetPlayerMode( int photon_id, int mode_id )
	{
		// Records the mode a player reported and redraws the panel; once all human players report
		// the same mode during shufflePlayer, the shuffle starts.
		int index = GetPhotonIdWithIndex( photon_id );
		if ( index <= -1) { Debug.LogWarning("Mode更新時、指定のphoton_idが見つかりませんでした。処理を中断します。　※部屋接続時の警告であれば問題無し（複数ユーザが同時に接続した場合、PlayerList生成時にMode更新要求が来る場合があるため）"); return; }
		stPLAYER_INFO player = playerList_mst[ index ];
		player.modeReceive = mode_id;
		playerList_mst[ index ] = player;
		
		Debug.LogWarning("SetPlayerMode - id=" + index + " のModeを変更しました => " + playerList_mst[ index ].modeReceive );
		
		//---- (プレイヤーモードを情報更新)
		UpdatePlayerMode( photon_id );
		if ( IsAllMatchPlayerMode() ) 
		{
			switch ( GameManagers.Mode.GameMode )
			{
			case ModeManager.enGAME_MODE.shufflePlayer: //シャッフルモード（準備マーク）
				Debug.Log("シャッフルを開始します");
				GameManagers.PlayerList.ShufflePlayerInit();
                break;
			}
		}
		return;
	}
	
	//プレイヤー全員のモードが適正化している場合はTrue
	public bool IsAllMatchPlayerMode()
	{
		// Only entrant == player records are compared, and the first one's mode becomes the
		// reference. Modes 2, 2 and -1 give false, and having no human players gives true.
		bool isReady = true;
		int? mode = null;
		
		foreach ( stPLAYER_INFO player in playerList_mst )
		{
			if ( player.entrant != enENTRANT.player ) { continue; }
			if ( mode == null ) { mode = player.modeReceive; }
			if ( player.modeReceive != mode ) { isReady = false; break; }
		}
		return( isReady );
	}
	
	/// <summary>
	/// Only the master client shuffles. Panels are removed but the records stay; the shuffled list
	/// is sent to the others and the panels fade back in one by one.
	/// </summary>
	public void ShufflePlayer()
	{
		if ( ! GameManagers.BoardPhotonMng.IsMasterClient() ) { return; }
		DeletePlayerPanel( false );
		
		PlayerListShuffle();
		GameManagers.BoardPhotonMng.SendPlayerList_local();  //PlayerListをシェアリングし、ID再調整（相手側でもPlayerID認識を誤って自身と同じにした場合に打ち消す）

        StartCoroutine(PlayerPanelFade( true, true ));
	}
	
	//プレイヤーのリスト順をランダム化する
	private void PlayerListShuffle()
	{
		// Each record gets a new randId and is sorted several times; the last sort, by colorsCount
		// ascending, sets the final order, and every id is then renumbered to its position.
		for ( int i = 0; i < playerList_mst.Count; i++ )
		{
			stPLAYER_INFO player = playerList_mst[i];
			int rand = player.SetRandId();
			playerList_mst[i] = player;
			Debug.LogWarning("ソート前> " + i + ": " + player.name + rand );
		}
        playerList_mst.Sort( (info1, info2) => info1.randId - info2.randId );
        playerList_mst.Sort( (info1, info2) => info1.sortId - info2.sortId );                     //sortIdを転用して順位順で並び替え
        playerList_mst.Sort( (info1, info2) => info2.DangoSum - info1.DangoSum );                 //団子合計順で降順に並び替え
        playerList_mst.Sort( (info1, info2) => info1.colorsCount - info2.colorsCount );           //三色団子数で並び替え
        // For example, set counts 4, 2 and 3 come out as 2, 3, 4 with ids 0, 1, 2, so the player
        // with the fewest sets becomes id 0 and isHost.
        for (int i = 0; i < playerList_mst.Count; i++)
		{
			stPLAYER_INFO player = playerList_mst[i];
			player.SetId = i;
            playerList_mst[i] = player;
			Debug.LogWarning("ソート後> " + i + ": " + player.name + "団子数：" + playerList_mst[i].colorsCount );
		}
	}

    /// <summary>
    /// Integer Random.Range(0, 99) gives each count a value from 0 to 98, which is useful for
    /// testing the shuffle order.
    /// </summary>
    public void DebugRandomGetDango()
    {
        for (int i = 0; i < playerList_mst.Count; i++)
        {
            stPLAYER_INFO player = playerList_mst[i];
            Debug.Log("ランド前> " + i + ": " + player.name + player.randId);
            player.pinkCount    = Random.Range(0, 99);
            player.whiteCount   = Random.Range(0, 99);
            player.greenCount   = Random.Range(0, 99);
            player.colorsCount  = Random.Range(0, 99);
            playerList_mst[i]   = player;
            Debug.Log("ソート前> " + i + ": " + player.name );
        }
    }
	/// <summary>
	/// Panels are removed on every client. The shuffle, fade-in and send run only on the master
	/// client, or when not in a room, as in offline play.
	/// </summary>
	public void ShufflePlayerInit()
	{
        //-- (既存のUIパネルの削除)
        DeletePlayerPanel( false );

        if ( GameManagers.BoardPhotonMng.IsMasterClient() || PhotonNetwork.connectionStateDetailed != PeerState.Joined )
		{
			Debug.LogWarning("ShufflePlayerInit - begin (Hostのみ実行）");
			PlayerListShuffle();
            
            StartCoroutine(this.PlayerPanelFade(true, true));
			
			GameManagers.BoardPhotonMng.SendPlayerList_local();  //PlayerListをシェアリングし、ID再調整（相手側でもPlayerID認識を誤って自身と同じにした場合に打ち消す）
		}
		return;
	}

	/// <summary>
	/// Schedules the move to card selection through the mode manager's nextMode and timeNext.
	/// </summary>
	public void ShufflePlayerTerm()
	{
		Debug.Log("ShufflePlayerTerm - begin");
		//次の処理に移行
		GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.selectCard;
		GameManagers.Mode.timeNext = 1.6f; //[IconWait][選択開始まで≒1.6f]
		Debug.Log("ShufflePlayerTerm - end");
	}
	
	/// <summary>
	/// Online, the supplement is 6 + 3 per room player, so 3 players give 15; practice games use
	/// fixed values of 18 and 8.
	/// </summary>
	public void SetSupplement()
	{
        addDangosWithTurn = 6 + 3 * PhotonNetwork.playerList.Length;     //プレイヤーに回される団子のデフォルト値 player.Count
		addEnemysWithTurn = 10;
		
		//-- CPU戦
		if ( boardMng.isPractice)
		{
			addDangosWithTurn = 18;
			addEnemysWithTurn = 8;
		}
	}
	
	/// <summary>
	/// Adds a CPU with Photon id -1. The chained ChangeEntrant acts on the returned copy, so its
	/// visible effect is the panel's SetCpu(true).
	/// </summary>
	public void GPAddPlayer()
	{
		AddPlayerPanel( -1, " ADD_CPU ", enENTRANT.cpu )
			.ChangeEntrant( enENTRANT.cpu );
    }

    /// <summary>
    /// Sends each CPU's stored card as a ready message keyed by that CPU's Photon id.
    /// </summary>
    public void SendCpuStatus()
    {
        //--(photon通信で送信する)
        Debug.LogWarning("SendStatusの後 - 全plの状態表示 - CEPSet直後 end");
        int i = 0;
        foreach (stPLAYER_INFO player in playerList_mst)
        {
            if ( player.entrant == enENTRANT.cpu )
            {
                Debug.LogWarning("Send 前 : mst[ " + i + " ] dir = " + player.dir + ", depth = " + player.depth + "");
                GameManagers.BoardPhotonMng.SendReady( player.photonId, (int)player.dir, player.depth );
                Debug.LogWarning("Send 後 : mst[ " + i + " ] dir = " + player.dir + ", depth = " + player.depth + "");
            }
            i++;
        }
    }

    /// <summary>
    /// RemoveAt shifts later entries down, so a forward pass can skip a CPU that follows a removed
    /// one; the outer loop repeats until a full pass finds none.
    /// </summary>
    public void DeleteCpu()
    {
        bool hasCpu;
        do
        {
            hasCpu = false;
            for (int i = 0; i < playerList_mst.Count; i++)
            {
                if ( playerList_mst[i].entrant == enENTRANT.cpu )
                {
                    DeletePlayerPanel( i );
                    hasCpu = true;
                }
            }
        } while (hasCpu);

        return;
    }

    //--感情表現
    public void AddEmote (int photon_id, int emote_type)
    {
        // Spawns the chosen emote prefab under the player's icon; emote_type must be a valid index
        // into emotPrefab, and an unknown player only logs.
        Debug.Log("AddEmote - start / photon_id = " + photon_id + ", emote_type = " + emote_type);
        int index = GetPhotonIdWithIndex(photon_id);
        if ( index < 0 )
        {
            Debug.Log("AddEmote - 対象のプレイヤーが存在しません.（ゲーム進行に影響無し）plId = " + index);
            return;
        }

        if (playerList_mst.Count <= index)
        {
            Debug.Log("AddEmote - 対象のプレイヤーが存在しません.（ゲーム進行に影響無し）plId超過 = " + index);
            return;
        }

        Transform trans = this.playerList_mst[index].playerBoard.panelInfo.playerIcon.transform;
        GameManagers.menu.CreateGuiObject(this.emotPrefab[emote_type], trans);
        Debug.Log("AddEmote - end / photon_id = " + photon_id + ", emote_type = " + emote_type);
    }

	//====( プレイヤーリストのインデックス管理 )
	//photonIDからplayerList_mstのIndexを取得する
	private int GetPhotonIdWithIndex( int photon_id )
	{
		// A linear search that returns the index of the first entry with this Photon id, or -1.
		// Entries that share an id, such as CPUs at -1, all resolve to the earliest one.
		int ret = -1;
		int count = 0;
		foreach (var player in playerList_mst )
		{
			Debug.Log("GetPhotonIdWithIndex - Find[" + photon_id + "] photonId : " + player.photonId );
			if ( player.photonId == photon_id )
			{
				ret = count;
				break;
            }
            count++;
        }
		return( ret );
	}
	
	
	/// <summary>
	/// Returns the local user's record when in a room and found; otherwise it returns a
	/// zero-initialised record.
	/// </summary>
	public stPLAYER_INFO GetMyPlayerInfo()
    {
        int player_id = -1;
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            player_id = PhotonNetwork.player.ID;

            Debug.LogWarning("GetMyPlayerInfo - loopstart");

            foreach (var player in playerList_mst)
            {
                Debug.LogWarning("GetMyPlayerInfo - photonId " + player.photonId);
                if ( player.photonId == player_id)
                {
                    return( player );
                }
            }
            Debug.LogWarning("GetMyPlayerInfo - loopend");
        }
        else
        {
            Debug.Log("★GetMyPlayerInfo - 部屋に入っていません。");
        }

		Debug.LogWarning("★GetMyPlayerInfo - photonId[" + player_id + "]が見つかりませんでした。");
		// The fallback has id 0 (so isHost is true), photonId 0, dir up (so isReady is true) and a
		// null playerBoard.
		return new stPLAYER_INFO();
	}

    /// <summary>
    /// The player whose move is being played now (move.now).
    /// </summary>
    public int GetPhotonIdForThisTurnPlayer()
    {
        int this_id = roundMng.roundAdmin.move.now;//-- カレントプレイヤー
        return playerList_mst[this_id].photonId;
    }
    /// <summary>
    /// The player at the round's turn counter (trun.now), which is where SetCpuCard starts.
    /// </summary>
    public int GetPhotonIdForThisRoundPlayer()
    {
        int this_id = roundMng.roundAdmin.trun.now;//-- カレントプレイヤー
        return playerList_mst[this_id].photonId;
    }

	// 最後のプレイヤー情報の受領後に呼ばれる、人数分のUI再設定
	public void SetUI_max_player()
	{
	}

	/// <summary>
	/// Redraws each panel's dango display from its record.
	/// </summary>
	public void RepaintAllPlayerList()
	{
		foreach ( stPLAYER_INFO player in playerList_mst )
		{
			Debug.Log("id = " + player.id + " / name = " + player.name + " / rand = " + player.randId );
			player.playerBoard.DangoUpdate( player );
		}
	}

}
