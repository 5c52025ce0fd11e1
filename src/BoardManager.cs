/*
 * Runs a grid board game on a Unity UI canvas. Each cell record holds its content type and the UI
 * objects that show it, and a single player piece moves over the cells one at a time. BoardStart
 * resets players and rounds and rebuilds the grid. On the master, or when not joined online, it
 * also scatters dumplings and characters on random cells, and a coroutine then creates the tile
 * and dumpling objects. MovePlayer_Start steps the piece on a timer, runs the event of each cell
 * it lands on, and then passes control to the round manager or to the result mode. Grid access is
 * always tileList[row][column], and positions are stored as Vector2(column, row).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 盤面を管理する
/// </summary>
public class BoardManager : MonoBehaviour {

    /// <summary>
    /// Inspector settings for one kind of board object. The prefab is instantiated under the parent
    /// transform, and the board reads pave only from tileParts.
    /// </summary>
    [System.Serializable]
    public struct stTILE
    {
        /// <summary>
        /// For tileParts, x is the column count and y is the row count. InitBoardInfo truncates
        /// both to int, while the move and bounds checks compare float positions against them
        /// directly.
        /// </summary>
        public Vector2 pave;
        public GameObject prefab;
        public Transform parent;
        public GameObject addParticle;
        public GameObject outParticle;
    }                       // Tile及び団子が配置される領域の座標
    /// <summary>
    /// Clips passed to GameManagers.Sound.PlayAudio_ready: moveMoyaji from MoyajiMove, and the rest
    /// from TypeAction according to the cell type.
    /// </summary>
    [System.Serializable]
    public struct stSE
    {
        public AudioClip getDango;                          // 団子ゲットの効果音アセットの参照
        public AudioClip lostDango;                         // 団子ロストの効果音アセットの参照
        public AudioClip moveMoyaji;                        // モヤ字移動の効果音アセットの参照
        public AudioClip getColorsSe;                       // もう一度の時の効果音のアセットの参照
        public AudioClip outBoardSe;                        // 盤面外の効果音のアセットの参照
    }           // SEアセット参照格納変数

    [System.Serializable]
    public struct stTYPE_SPRITES
    {
        public Sprite pinkDango;                            // ピンク色の団子の参照（予定）
        public Sprite whiteDango;                           // 白色の団子の参照（予定）
        public Sprite greenDango;                           // 緑色の団子の参照（予定）
    }           // Sprite

    /// <summary>
    /// イベントの種類
    /// </summary>
    public enum enBOARD_TYPE
    {
        /// <summary>
        /// none marks an empty cell. The integer values are also indices into typeSprites in
        /// PopDango, so changing a value changes which sprite a dumpling receives.
        /// </summary>
        none = -1,
        pink = 0,            // 桃色団子
        white = 1,           // 白団子
        green = 2,           // 緑団子

        /// <summary>
        /// Only kuma1 is ever stored on the board, because AddEvent and SupplementEvents rewrite
        /// mame1 and yuki1 to kuma1 before placing them. This is why the safety checks test only
        /// for kuma1.
        /// </summary>
        kuma1 = 3,
        mame1 = 4,
        yuki1 = 5,           // 妖キャラ

        kushi = 6,           // 串団子
        player = 7,          // プレイヤー
        /// <summary>
        /// Written onto the piece's own cell, without a visible object, when a step would leave the
        /// grid. The movement coroutine reacts to it on its next tick.
        /// </summary>
        outBoard = 8,        // 盤面外へ
        /// <summary>
        /// TypeAction writes this onto a dumpling cell when playerListMng.IsGetColorsCheck(-1)
        /// succeeds. The coroutine then grants an extra tick so that this cell's event runs too.
        /// </summary>
        getColors = 9,       // もう一度！

        // 予約項目↓↓↓
        kuma2 = 10,          // クマ2妖キャラ
        kuma3 = 11,          // クマ3妖キャラ
        /// <summary>
        /// The implicit values continue after kuma3 = 11, so mame2 through yuki3 are 12 to 15, and
        /// hole = 16 follows with no gap.
        /// </summary>
        mame2,               // マメ2妖キャラ
        mame3,               // マメ3妖キャラ
        yuki2,               // ユキ2妖キャラ
        yuki3,               // ユキ3妖キャラ

        hole = 16,           // マス目内の堀り数（※rsc上画像数は17個）
    }

    /// <summary>
    /// 移動する方向
    /// </summary>
    public enum enCHAR_DIR
    {
        /// <summary>
        /// The values 0 to 3 are also passed as plain ints to GetMoyajiMove, IsMoveSafety,
        /// GetMoveSafety and SetImageTileMove. GetCpuMove's direction loop over 0 to 3 relies on
        /// this order.
        /// </summary>
        none = -1,
        up = 0,
        right = 1,
        down = 2,
        left = 3,
    }

    /// <summary>
    /// GetCpuMove caps each safety score at (int)cpuLevel. The cap is therefore 0 for low, 1 for
    /// normal and 3 for high, not 2.
    /// </summary>
    public enum enCPU_LEVEL
    {
        low = 0,
        normal = 1,
        high = 3,
    }

    /// <summary>
    /// When true, Start builds the board at once through BoardStart instead of waiting for another
    /// caller.
    /// </summary>
    public bool defaultPrabTiles;              // Default Init BoardStart()

    public RoundManager roundMng;              // Round management logic param
    public PlayerListManager playerListMng;    // Player List management logic param
    public MoyajiAction moyajiAction;          // Animation management logic param
    public CardManager cardManager;            // Card management logic param

    public enCPU_LEVEL cpuLevel;               // CPUレベル

    public stTILE tileParts;                   // 盤面のTile設定情報
    public stTILE dangoParts;                  // 団子オブジェクト設定情報
    public stTILE moyajiParts;                 // モヤ字オブジェクト設定情報
    public stTILE getColorsParts;              // もう一度！オブジェクト設定情報
    /// <summary>
    /// Indexed by (int)enBOARD_TYPE whenever PopDango creates an object. It therefore needs an
    /// entry for every type popped with an object; kuma1, for example, uses index 3.
    /// </summary>
    public Sprite[] typeSprites;               // 団子タイプSprite

    /// <summary>
    /// ボードステータスの構造体
    /// </summary>
    public struct stBOARD_STATUS
    {
        /// <summary>
        /// This is a value type. Every edit in this file copies a record out of a list, changes the
        /// copy and writes it back to the same index; a change without the write-back is lost.
        /// </summary>
        public Vector2 pos { get; set; }           // Tileの座標情報
        public enBOARD_TYPE type { get; set; }     // Tile／団子情報
        public Transform tileTrans { get; set; }   // Tile オブジェクト情報
        public Transform dangoTrans { get; set; }  // 団子 オブジェクト情報

        /// <summary>
        /// Copies the position, type and tile transform, and leaves dangoTrans as it was on the
        /// receiving record. It always returns true.
        /// </summary>
        public bool setParameter(Vector2 pos, enBOARD_TYPE type_value, Transform trans)
        {
            this.pos = pos;
            type = type_value;
            tileTrans = trans;
            return true;
        }
    }

    /// <summary>
    /// While true, BoardStart and TypeAction leave the save data counters untouched. Start and
    /// GameTerm clear it, and PracticeStart sets it.
    /// </summary>
    public bool isPractice;                    //  練習モード判定フラグ
    public stSE seAudioClips;                  // SE格納変数

    //現在のプレイヤー情報を管理するパラメータ・メソッド----------------------------
    stBOARD_STATUS moyajiPlayer;               // 現在のモヤ字情報
    /// <summary>
    /// Start sets this to column 3, row 2. BoardStart resets the piece's recorded position to it,
    /// and InitBoardCreate spawns the piece there.
    /// </summary>
    Vector2 defaultMoyajiPos;                  // モヤ字の初期座標

    /// <summary>
    /// Returns the piece's cell as (column, row). It comes from moyajiPlayer, whose dangoTrans
    /// field holds the spawned piece object.
    /// </summary>
    public UnityEngine.Vector2 GetMoyajiPos
    {
        get
        {
            return moyajiPlayer.pos;
        }
    }
    /// <summary>
    /// 指定した方向＆深度での座標を取得する
    /// </summary>
    public Vector2 GetMoyajiMove(int dir, int depth)
    {
        // Builds a unit step for the direction and scales it by depth. Up is negative y because
        // row 0 is the top row. Example: dir 1 with depth 3 gives (3, 0). Any dir outside 0 to 3
        // leaves the zero vector.
        Vector2 move = new Vector2(0.0f, 0.0f);

        switch ((enCHAR_DIR)dir)
        {
            case enCHAR_DIR.up:
                move.x = 0;
                move.y = -1;
                break;
            case enCHAR_DIR.right:
                move.x = 1;
                move.y = 0;
                break;
            case enCHAR_DIR.down:
                move.x = 0;
                move.y = 1;
                break;
            case enCHAR_DIR.left:
                move.x = -1;
                move.y = 0;
                break;
        }

        return move * depth;
    }
    //-------------------------------------------------------
    //領域管理マップを定義する------------------------------
    public List<List<stBOARD_STATUS>> tileList = new List<List<stBOARD_STATUS>>();
    //-------------------------------------------------------
    //ゲームで出現する団子を定義する-----------------------------
    private List<stBOARD_STATUS> dangoList = new List<stBOARD_STATUS>();
    //-------------------------------------------------------
    public List<List<stBOARD_STATUS>> imageTile_main;
    public List<List<stBOARD_STATUS>> imageTile_sub;

    /// <summary>
    /// Overrides any Inspector value each time the component starts: practice mode off, CPU level
    /// normal.
    /// </summary>
    void Start()
    {
        isPractice = false;
        cpuLevel = enCPU_LEVEL.normal;         // CPUレベル
        if (defaultPrabTiles)
        {
            BoardStart();                       // Inspector上から生成を行わせたい場合、コメントアウト
        }

        // Vector2.x => 列 / Vector2.y => 行
        defaultMoyajiPos = new Vector2(3, 2);   // モヤ字の初期位置を保持
        moyajiPlayer.pos = defaultMoyajiPos;    // モヤ字の現在位置を保持
    }

    /// <summary>
    /// Debug keys that work only in the Windows editor. F tears down the board, and holding P adds
    /// a green dumpling every frame. W, A, S and D call the single-step MovePlayer directly, so no
    /// cell events run and no round logic is involved.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                BoardTerm();
            }
            //debug_single
            if (Input.GetKey(KeyCode.P))
            {
                // AddEvent marks a random free cell green and returns its (column, row), and
                // PopDango then creates the visible object there.
                Vector2 get_pos = AddEvent(enBOARD_TYPE.green);
                PopDango(enBOARD_TYPE.green, get_pos);
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                MovePlayer(enCHAR_DIR.up);
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                MovePlayer(enCHAR_DIR.right);
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                MovePlayer(enCHAR_DIR.down);
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                MovePlayer(enCHAR_DIR.left);
            }
        }
    }

    /// <summary>
    /// Teardown order: board objects are destroyed, players and cards are reset, the round is
    /// re-initialised with the current player count, the piece fades out if a MoyajiAction is
    /// known, and RoundClear runs last.
    /// </summary>
    public void GameTerm()
    {
        BoardTerm();
        playerListMng.ResetPlayerInfo();
        cardManager.ResetAllCard();
        isPractice = false;
        roundMng.RoundInit(playerListMng.playerList_mst.Count);

        // モヤ字をフェードアウト
        if (moyajiAction)
        {
            // moyajiAction is assigned by PopChar from the spawned piece. Unity's bool test on the
            // component skips the fade while it is unset.
            moyajiAction.SetAnimeAndChange(MoyajiAction.stMOYAJI_INFO.enANIME.isFadeout);
        }
        // 試合終了時処理⇒タイトルへ戻る前に終了処理的なものを行わないといけない
        roundMng.RoundClear();
    }


    /// <summary>
    /// 盤面生成を行います
    /// </summary>
    public void BoardStart()
    {
        // ゲームを開始状態に設定
        playerListMng.isGameEnd = false;
        // Player panels are deleted, ids are renumbered in display order, and the panels are
        // recreated, all before RoundInit reads playerList_mst.Count.
        playerListMng.DeletePlayerPanel(false);
        // プレイヤーを表示順で id を採番しなおす
        playerListMng.ReSortId();
        playerListMng.CreatePlayerPanel(false);
        // ラウンド情報を初期化
        Debug.Log("RoundInit" + playerListMng.playerList_mst.Count);
        roundMng.RoundInit(playerListMng.playerList_mst.Count);

        // 前回出現したTileがあれば、削除
        BoardTerm();

        // モヤ字の座標情報を初期化
        moyajiPlayer.pos = defaultMoyajiPos;

        // 盤面情報の初期化
        Debug.Log("InitBoardInfo");
        // BoardTerm has already destroyed the previous tile objects and emptied tileList, so this
        // rebuilds an all-empty grid. Events must be placed after this and before InitBoardCreate
        // so that objects get built for them.
        InitBoardInfo();

        // 盤面用の生成イベントをセット
        // ★オンラインの場合、マスターのみ
        if (PhotonNetwork.connectionStateDetailed != PeerState.Joined
            || PhotonNetwork.isMasterClient)
        {
            // ★ 出現位置をセットし、現状の盤面情報を更新 (オンラインの場合は、盤面情報を更新後に、送信を行う)
            Debug.Log("InitBoardEvent");
            // InitBoardEvent finishes synchronously, so every event type is in tileList before the
            // coroutine starts. StartCoroutine returns after the coroutine's first yield, so the
            // tile objects are still being created over later frames when a joined master sends
            // the board.
            InitBoardEvent();
            Debug.Log("InitBoardCreate");
            StartCoroutine(InitBoardCreate(true));
            // マスター且つオンラインの場合、盤面生成を行った上で対戦相手に情報を送る
            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
            {
                // Sent only when joined as master. The board data goes through BoardPhotonMng.
                GameManagers.BoardPhotonMng.SendBoardInfo(true);
            }
        }

        // Runs on every client, whether or not it generated the board.
        playerListMng.SetSupplement();

        // 人数ごとの試合回数をカウント
        if (!isPractice)
        {
            // Outside practice, the battle total and the total for the current player count are
            // raised and then saved. Example: 4 players raises ninzuuFourTotal. Counts outside 2
            // to 6 raise only battleTotal.
            SaveLoad.Data.playerInfo.battleTotal++;
            switch (playerListMng.playerList_mst.Count)
            {
                case 2:
                    SaveLoad.Data.playerInfo.ninzuuTwoTotal++;
                    break;
                case 3:
                    SaveLoad.Data.playerInfo.ninzuuThreeTotal++;
                    break;
                case 4:
                    SaveLoad.Data.playerInfo.ninzuuFourTotal++;
                    break;
                case 5:
                    SaveLoad.Data.playerInfo.ninzuuFiveTotal++;
                    break;
                case 6:
                    SaveLoad.Data.playerInfo.ninzuuSixTotal++;
                    break;
            }
            SaveLoad.Save();    // セーブデータ変更により、セーブ処理
        }
    }

    /// <summary>
    /// 盤面情報を初期化します
    /// </summary>
    void InitBoardInfo()
    {
        // 団子タイプの情報を初期化
        tileList.Clear();

        // Builds pave.y rows, each with pave.x cells. Example: pave (7, 5) gives 5 rows of 7
        // cells, each with pos (column, row) and no transforms.
        for (int y = 0; y < (int)tileParts.pave.y; ++y)
        {
            // 盤面の行数分 Addを実行
            List<stBOARD_STATUS> row = new List<stBOARD_STATUS>();
            // 列数分ループ
            for (int x = 0; x < (int)tileParts.pave.x; ++x)
            {
                // 1列作る処理
                stBOARD_STATUS addTile = new stBOARD_STATUS();
                addTile.pos = new Vector2(x, y);
                // Set explicitly because a default record has type 0, which reads as pink rather
                // than empty.
                addTile.type = enBOARD_TYPE.none;
                row.Add(addTile);
            }
            // 1列追加処理
            tileList.Add(row);
        }
    }

    /// <summary>
    /// 定義されたイベントを作成する
    /// </summary>
    void InitBoardEvent()
    {
        // ★2016/12/13 団子を9個/妖キャラ3個増やして争奪戦を楽しめるようにしてみる
        for (int i = 0; i < 9; ++i)
        {
            // Requests 27 dumplings (9 of each colour) and 9 characters. Since characters are
            // stored as kuma1, the board ends with up to 9 kuma1 cells. A request that finds no
            // free cell within AddEvent's retry limit places nothing.
            AddEvent(enBOARD_TYPE.pink);
            AddEvent(enBOARD_TYPE.white);
            AddEvent(enBOARD_TYPE.green);
        }
        for (int i = 0; i < 3; ++i)
        {
            AddEvent(enBOARD_TYPE.kuma1);
            AddEvent(enBOARD_TYPE.mame1);
            AddEvent(enBOARD_TYPE.yuki1);
        }
    }

    /// <summary>
    /// 盤面情報を新たに作成しなおす
    /// </summary>
    public IEnumerator InitBoardCreate(bool isWait = false)
    {
        // In this method x counts rows and y counts columns, the opposite of elsewhere.
        // tileList[x][y] is therefore the cell reached by the two foreach loops.
        int x = 0;
        int y = 0;

        Debug.Log("InitBoardCreate - ○ ③ 盤面情報を基に、Tile生成を行う - begin");
        foreach (var tileList_row in tileList)
        {
            Debug.Log("InitBoardCreate - 盤面ループ（行） - begin");
            // Iterates an array copy because writing tileList[x][y] inside the loop changes the
            // row list, which would invalidate an enumerator over the row itself.
            foreach (var tileList_value in tileList_row.ToArray())
            {
                Debug.Log("InitBoardCreate - 盤面ループ（列） - begin");

                // x => 要素数, y => 要素内容の値（要素数の値）
                if (tileList.Count <= x
                && tileList[x].Count <= y)
                {
                    Debug.LogWarning("指定したタイルが存在しません。 : ");
                    break;
                }

                // A copy of the cell. Changes reach the grid only through the explicit write-backs
                // below.
                stBOARD_STATUS tileStatus = tileList_value;

                Debug.Log("InitBoardCreate - Tileの生成 / ◇ tileが存在しない場合");
                // Tileを作る
                if (tileStatus.tileTrans == null)
                {
                    GameObject objTile = CreateTile();
                    tileStatus.tileTrans = objTile.transform;
                    // The tile is stored before PopDango runs, because PopDango reads the cell
                    // from tileList to find the parent transform for the dumpling.
                    tileList[x][y] = tileStatus;
                }

                Debug.Log("InitBoardCreate - Eventの生成 / ◇Eventが存在し、オブジェクト未生成の場合");
                // Dango(団子)を作る
                if (tileStatus.type != enBOARD_TYPE.none
                    && tileStatus.dangoTrans == null)
                {
                    // いづれかの団子で追加
                    GameObject objDango = PopDango(tileStatus.type, tileStatus.pos);
                    // PopDango already writes dangoTrans into the grid from its own copy. Setting
                    // it here keeps the local copy in step, so the editor write-back below does
                    // not erase it.
                    tileStatus.dangoTrans = objDango.transform;
                }

                if (Application.platform == RuntimePlatform.WindowsEditor
                    && tileStatus.tileTrans)
                {

                    // Editor only. The tile's first child is expected to carry a Text, which gets
                    // the cell's "column, row" label.
                    var dbgTrans = tileStatus.tileTrans.GetChild(0); // dbg : dbgMessage文字
                    if (dbgTrans)
                    {
                        dbgTrans.GetComponent<Text>().text = ((int)tileStatus.pos.x).ToString() + ", " + ((int)tileStatus.pos.y).ToString();
                    }
                    tileList[x][y] = tileStatus;
                }

                // 出現アニメーションを実装予定なので、バグを感知しやすくための猶予
                if (isWait)
                {
                    // With isWait, one cell is processed per frame, so a full board takes as many
                    // frames as it has cells.
                    yield return null;
                }

                Debug.Log("InitBoardCreate - 盤面ループ（列） - end");
                // 盤面情報 y は、「行」の要素番号を参照する
                y++;
            }
            // 盤面の座標 x は、「列」の要素番号値 を参照する
            x++;
            y = 0;
            Debug.Log("InitBoardCreate - 盤面ループ（行） - end");
        }

        Debug.Log("InitBoardCreate - ○ ③ 盤面情報を基に、Tile生成を行う - end");

        Debug.Log("InitBoardCreate - プレイヤーの出現処理：begein");
        // プレイヤーの出現処理
        PopChar(defaultMoyajiPos);
        Debug.Log("InitBoardCreate - プレイヤーの出現処理：end");
        Image img =  GetComponent<Image>();
        
        if (img)
        {
            var col = img.color;
            col.a = 255;
            img.color = col;
        }
    }

    /// <summary>
    /// Destroying each tile also destroys the dumpling objects parented under it. The piece is
    /// parented to moyajiParts.parent and is not destroyed here. Alpha 0 hides the board's own
    /// Image until InitBoardCreate raises it again.
    /// </summary>
    private void BoardTerm()
    {
        // 素材を削除
        // 前に作らているであろう要素を削除
        foreach (var value in tileList)
        {
            foreach (var tileValue in value)
            {
                if (tileValue.tileTrans)
                {
                    Destroy(tileValue.tileTrans.gameObject);
                }
            }
        }
        tileList.Clear();

        Image img = GetComponent<Image>();

        if (img)
        {
            var col = img.color;
            col.a = 0;
            img.color = col;
        }
    }

    /// <summary>
    /// タイル生成を行います
    /// </summary>
    private GameObject CreateTile()
    {
        // local　変数更新箇所とプレハブを挿入
        GameObject objTile = Instantiate(tileParts.prefab, tileParts.parent.position, tileParts.parent.localRotation) as GameObject;
        // The scale is reset after parenting, and the offsets are zeroed, so the tile rect fills
        // its anchor area inside the parent.
        objTile.transform.SetParent(tileParts.parent);
        objTile.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);           // 親から継承されている場合、canvas情報等上記小変数が0になってしまうため。

        // 数値等最大値最小値をリセット
        RectTransform rc = objTile.GetComponent<RectTransform>();
        rc.offsetMin = Vector2.zero;
        rc.offsetMax = Vector2.zero;

        return objTile;
    }

    /// <summary>
    /// Spawns the piece on tile_pos, given as (column, row). If moyajiPlayer already holds a piece
    /// object, it returns at once; the existing object is neither moved nor replaced.
    /// </summary>
    private void PopChar(Vector2 tile_pos)
    {
        // もやたかち登場＆tileへ設置
        Transform tileTrans = tileList[(int)tile_pos.y][(int)tile_pos.x].tileTrans;

        if (moyajiPlayer.dangoTrans)
        {
            Debug.Log("PopChar - 既にプレイヤーが生成済みです。処理を中断します。　☆RPC盤面共有のたびにCallされるはず");
            return;
        }

        GameObject objPlayer = CreateGuiObject(moyajiParts.prefab, tileTrans);

        RectTransform rc = objPlayer.GetComponent<RectTransform>();
        rc.pivot = Vector2.zero;
        // The net effect of these three lines is zero offsets with the pivot at the left middle,
        // (0, 0.5).
        rc.offsetMax = new Vector2(32, 32);              // 先にoffsetminを埋めてから
        rc.offsetMin = rc.offsetMax = Vector3.zero;     // offsetmin/maxを初期化
        rc.pivot = new Vector2(0, 0.5f);                 // 埋めたoffsetmin/maxを埋める

        // The piece is reparented with worldPositionStays false, and a zero-time iTween then snaps
        // it to the tile's world position.
        objPlayer.transform.SetParent(moyajiParts.parent, false);        // もやじ操作のため、画面trunに配置
        iTween.MoveTo(objPlayer, tileTrans.position, 0.0f);              // もやじ位置を団子位置に合わせる

        moyajiPlayer.dangoTrans = objPlayer.transform;
        moyajiPlayer.pos = tile_pos;

        // MoyajiMove and TypeAction call this component without null checks, so the piece prefab
        // needs a MoyajiAction.
        moyajiAction = objPlayer.GetComponent<MoyajiAction>();     // モヤ字の動作Scriptを取得
        if (moyajiAction == null)
        {
            Debug.LogWarning("★MoyajiにScriptが付いていません。");
        }
    }

    /// <summary>
    /// After the piece is destroyed, Unity's null comparison treats moyajiPlayer.dangoTrans as
    /// missing, so a later PopChar spawns a new piece.
    /// </summary>
    private void OutChar()
    {
        Destroy(moyajiPlayer.dangoTrans.gameObject);
    }

    // ターン開始時
    public void MovePlayer_Start(enCHAR_DIR dir, int depth)
    {
        Debug.Log("MovePlayer_Start - begin");
        // Entry point for a turn's movement. The step-by-step work happens in the coroutine over
        // later frames.
        StartCoroutine(MovePlayer(dir, depth));
    }

    /// <summary>
    /// A tick fires when nowTime runs out, which is immediately on the first frame and then every
    /// 0.75 s. Each active tick uses up one depth and first runs the event of the piece's current
    /// cell; if there was no event, it steps once. Example with depth 2 and no events: tick 1 moves
    /// (depth 1), tick 2 moves (depth 0), tick 3 reaches -1 and stops, giving two moves. Landing on
    /// an event cell adds one depth back, so the next tick runs that event without spending a step.
    /// </summary>
    private IEnumerator MovePlayer(enCHAR_DIR dir, int depth)
    {
        // 現在時間を記録
        var startTime = Time.time;
        var moveCount = 0;      // 移動量を記録

        //次の移動までの時間を設定
        var interval = 0.75f;
        var maxTime = interval * depth;

        bool isEndGame = false;
        bool isMove = false;
        bool isEvent = false;

        bool isOutBoard = false;

        Debug.Log("MovePlayer2 - Begin Coroutine " + dir);

        float nowTime = 0;
        // Each tick pre-decrements waitCount and stays idle while the result is above 0. A value n
        // therefore gives n - 1 idle ticks: 3 gives two, and 1 gives none.
        int waitCount = 0;
        while (depth >= 0)
        {
            // 指定したマス数分繰り返す
            nowTime -= Time.deltaTime;

            // Waiting frames between ticks only yield; all state changes happen on the tick frame.
            if (nowTime > 0)
            {
                yield return null;
            }
            else
            {
                nowTime = interval;

                // Starts at 0, so the first decrement gives -1 and the tick proceeds.
                if (--waitCount > 0)
                {
                    yield return null;
                }
                else
                {
                    // Depth is spent before the event and move checks, so a step or event granted
                    // by depth++ runs on the following tick.
                    if (--depth < 0)
                    {
                        break;
                    }

                    // Set after the off-board event has run. The turn ends through
                    // roundMng.EndTurn once the idle ticks have passed.
                    if (isOutBoard)
                    {
                        roundMng.EndTurn();
                        break;
                    }
                    else
                    {
                        if (isEndGame)
                        {
                            break;
                        }
                        else
                        {
                            enBOARD_TYPE befType = GetMoyajiOnTileType();
                            Debug.LogWarning("イベント実行 => " + GetMoyajiOnTileType());

                            // そのタイルのイベント実行！
                            isEvent = TypeAction(moyajiPlayer.pos);
                            Debug.LogWarning("イベント実行後 => " + GetMoyajiOnTileType());
                            // TypeAction has already replaced the cell's type, with none or
                            // getColors, so the checks below see the new type, while befType holds
                            // the one that was handled.
                            if (isEvent)
                            {
                                // A dumpling that completed a set turns the cell into getColors.
                                // One depth is added back so the next tick runs that event.
                                if (GetMoyajiOnTileType() == enBOARD_TYPE.getColors)
                                {
                                    depth++;
                                }
                                else
                                {
                                    // For getColors and kuma1, waitCount 1 gives no idle tick, as
                                    // described above.
                                    if (befType == enBOARD_TYPE.getColors)
                                    {
                                        waitCount = 1;
                                    }
                                    else if (befType == enBOARD_TYPE.kuma1)
                                    {
                                        waitCount = 1;
                                    }
                                    else if (befType == enBOARD_TYPE.outBoard && !playerListMng.isGameEnd)
                                    {
                                        // The off-board event eats the rest of the turn. One depth
                                        // is added back so that a tick remains for EndTurn, and
                                        // waitCount 3 gives two idle ticks first.
                                        depth++;
                                        isOutBoard = true;
                                        waitCount = 3;
                                        GameManagers.menu.Message.AddMessage("団子を食べ始めました。", PopMessageManager.enICON_MESSAGE.information, 5.0f);
                                    }
                                }

                                // A finished game wins over everything else. After one idle tick
                                // the loop exits through isEndGame, and the mode switches to the
                                // result.
                                if (playerListMng.isGameEnd)
                                {
                                    waitCount = 2;
                                    isEndGame = true;
                                }
                            }
                            else
                            {
                                if (playerListMng.isGameEnd)
                                {
                                    // 上がりなので強制終了
                                    waitCount = 2;
                                    isEndGame = true;
                                }
                                else
                                {
                                    if (isOutBoard)
                                    {
                                        Debug.LogWarning("MovePlayer-wait-end");
                                        break;
                                    }
                                    else
                                    {
                                        // The step result is checked before the off-board marker
                                        // is written, so the CheckTypeWithPos on the next line
                                        // still sees the piece's old cell when the step was
                                        // blocked.
                                        isMove = MovePlayer(dir);
                                        // true when the new cell holds any event. One depth is
                                        // added back so the event runs on the next tick at no step
                                        // cost.
                                        isEvent = CheckTypeWithPos(moyajiPlayer.pos);
                                        if (!isMove)
                                        {
                                            // 盤面外へ移動しようとしてしまい、移動出来なかった時
                                            Debug.LogWarning("画面外へ移動しようとしました。");
                                            // 盤面外イベントを現在の座標へ設定（オブジェクトは生成しない）
                                            PopDango(enBOARD_TYPE.outBoard, moyajiPlayer.pos, false);
                                            // Two depths are added back: one for the tick that
                                            // runs the off-board event, and one to balance what
                                            // the next tick spends.
                                            depth += 2;                     // 盤面外イベントを処理するため、進める。
                                        }

                                        moveCount++;
                                        if (isEvent)
                                        {
                                            depth++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // 移動～移動後処理範囲
        Debug.LogWarning("移動終了：Gamemode => " + GameManagers.Mode.GameMode);
        // Mode change after the loop: the result screen after a finished game; otherwise the next
        // round, but only while the mode is still moveAction.
        if (isEndGame)
        {
            GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameResult;
        }
        else
        {
            if (GameManagers.Mode.GameMode == ModeManager.enGAME_MODE.moveAction && !playerListMng.isGameEnd)
            {
                ChangeNextMode();
            }

        }

        Debug.Log("MovePlayer - End Coroutine");
    }

    /// <summary>
    /// Moves one cell if the target is on the board: the piece animates, pos is updated, and it
    /// returns true. Off the board, pos is unchanged and it returns false. Example: from (0, 2)
    /// moving left gives x -1, so false. With dir none, movePos equals pos, so the piece moves onto
    /// its own tile and true is returned.
    /// </summary>
    private bool MovePlayer(enCHAR_DIR dir)
    {
        bool move = false;

        Vector2 movePos = moyajiPlayer.pos;
        // 移動先判定
        switch (dir)
        {
            case enCHAR_DIR.up:
                movePos.y--;
                break;
            case enCHAR_DIR.right:
                movePos.x++;
                break;
            case enCHAR_DIR.down:
                movePos.y++;
                break;
            case enCHAR_DIR.left:
                movePos.x--;
                break;
        }

        // 盤面外でなければ
        if (movePos.x >= 0 && movePos.x < tileParts.pave.x
            && movePos.y >= 0 && movePos.y < tileParts.pave.y)
        {
            // 移動先座標のオブジェクトを取得して
            Transform moveTile = tileList[(int)movePos.y][(int)movePos.x].tileTrans;
            // 対象へ移動させる
            MoyajiMove(moveTile.position);
            // 結果次のタイルへ移動させる
            moyajiPlayer.pos = movePos;
            move = true;
        }
        else
        {
            Debug.Log("移動先が画面外だよ");
        }

        return move;
    }

    /// <summary>
    /// Passes the world target to the piece's MoyajiAction and plays the move sound. moyajiAction
    /// must be set, which PopChar does.
    /// </summary>
    private void MoyajiMove(Vector3 move_pos)
    {
        moyajiAction.MoveTo(move_pos);
        GameManagers.Sound.PlayAudio_ready(seAudioClips.moveMoyaji);
    }

    /// <summary>
    /// Marks a random free cell with the type, without creating any object, and returns it as
    /// (column, row). It rejects occupied cells and the piece's cross of five cells, then retries
    /// recursively. After 100 retries it gives up and returns (0, 0) unchanged, so callers must
    /// check the cell's type.
    /// </summary>
    private Vector2 AddEvent(enBOARD_TYPE tile_type, int loop = 0)
    {
        Vector2 get_pos = Vector2.zero;
        bool isAddStatus = true;
        bool attack_type = false;
        bool tipTriCheck = false;

        // デバック時に無限ループしていそうなら引っかける
        if (loop > 100)
        {
            Debug.Log("ループ回数規定値超過！！");
            return get_pos;
        }

        // 1.妖キャラはクマとして配置する
        if (tile_type == enBOARD_TYPE.mame1 || tile_type == enBOARD_TYPE.yuki1)
        {
            tile_type = enBOARD_TYPE.kuma1;
        }

        // 2.Pos（場所判定）
        // 2-1. 場所はランダム生成させてListへの座標情報登録
        int rand_tileList_y = UnityEngine.Random.Range(0, tileList.Count);
        // Random.Range with int bounds excludes its maximum, so the indices stay within the rows
        // and columns.
        List<stBOARD_STATUS> rand_tileList_row = tileList[rand_tileList_y];
        int rand_tileList_x =
        UnityEngine.Random.Range(0, rand_tileList_row.Count);

        get_pos = new Vector2(rand_tileList_x, rand_tileList_y);

        stBOARD_STATUS tileStatus = tileList[rand_tileList_y][rand_tileList_x];

        // 2-2 登録前チェック
        // モヤ字の位置と上下左右の隣接マスには配置しない
        Debug.LogWarning("座標判定：" + moyajiPlayer.pos + "(" + rand_tileList_y + ", " + rand_tileList_x + ")");
        // Example: with the piece at (3, 2), the excluded cells are (3, 2), (2, 2), (4, 2), (3, 1)
        // and (3, 3).
        if ((moyajiPlayer.pos.x == rand_tileList_x && moyajiPlayer.pos.y == rand_tileList_y)
        || (moyajiPlayer.pos.x - 1 == rand_tileList_x && moyajiPlayer.pos.y == rand_tileList_y)
        || (moyajiPlayer.pos.x + 1 == rand_tileList_x && moyajiPlayer.pos.y == rand_tileList_y)
        || (moyajiPlayer.pos.x == rand_tileList_x && moyajiPlayer.pos.y - 1 == rand_tileList_y)
        || (moyajiPlayer.pos.x == rand_tileList_x && moyajiPlayer.pos.y + 1 == rand_tileList_y))
        {
            isAddStatus = false;
            Debug.LogWarning("設置非対象" + moyajiPlayer.pos + "(" + rand_tileList_y + ", " + rand_tileList_x + ")");
        }

        tipTriCheck = true;
        if (tileStatus.type == enBOARD_TYPE.none && isAddStatus)
        {
            tileStatus.type = tile_type;
            tileList[rand_tileList_y][rand_tileList_x] = tileStatus;
        }
        else
        {
            // Every rejection recurses with loop + 1, so the returned position is whatever the
            // deepest call chose or gave up with.
            get_pos = AddEvent(tile_type, loop + 1);
        }

        return get_pos;
    }

    /// <summary>
    /// Picks a random empty cell with no neighbour exclusion and builds an object there through the
    /// positional overload. After 100 misses it returns without placing anything.
    /// </summary>
    private void PopDango(enBOARD_TYPE tile_type, int loop = 0)
    {
        // デバック時に無限ループしていそうなら引っかける
        if (loop > 100)
        {
            Debug.Log("ループ回数規定値超過！！");
            return;
        }

        // 空のTileがある場所をピックして、いづれかの団子を出す
        var rand_tileList_y = UnityEngine.Random.Range(0, tileList.Count);
        List<stBOARD_STATUS> rand_tileList_row = tileList[rand_tileList_y];
        int rand_tileList_x =
        UnityEngine.Random.Range(0, rand_tileList_row.Count);

        // その位置に団子が無ければ団子を出し、あればループする
        if (tileList[rand_tileList_y][rand_tileList_x].type == enBOARD_TYPE.none)
        {
            // The cell is known to be empty here. The positional overload writes the type and
            // creates the object.
            PopDango(tile_type, new Vector2(rand_tileList_x, rand_tileList_y));
        }
        // ★再作成に失敗した時、無限ループにならないように「return」で抜ける。
        else
        {
            PopDango(tile_type, loop + 1);
        }
    }

    /// <summary>
    /// Writes tile_type into the cell at pos (column, row) and returns the created object, or null
    /// when is_add_object is false. Creating an object needs the cell's tileTrans to exist, because
    /// the object is placed and parented there.
    /// </summary>
    private GameObject PopDango(enBOARD_TYPE tile_type, Vector2 pos, bool is_add_object = true)
    {
        Debug.Log("PopDango - start : pos = " + pos + " / type = " + tile_type);
        // 指定した場所に、いづれかの団子を出す

        var tileStatus = tileList[(int)pos.y][(int)pos.x];

        GameObject objDango = null;

        // 盤面外の値を生成すると、スクロール動作できないため何が何でも引っかける⇒あってはならないが
        if (tile_type == enBOARD_TYPE.outBoard && is_add_object)
        {
            Debug.LogWarning("★outBoard 判定時にオブジェクトを生成しようとしました。エラーの危険があります。 - PopDango");
        }

        // Without an object, only the type is stored. The movement coroutine uses this to mark an
        // off-board attempt on the piece's cell.
        if (is_add_object)
        {
            // 事前に影部は不可視処理でカバーし、内側3/4ほどにアニメーション機能を実装可能にしておく
            float ancMin = 0.15f;
            // Anchors at 0.15 and 0.85 make the dumpling fill the middle 70% of the tile on each
            // axis.
            float ancMax = 1.0f - ancMin;

            objDango = Instantiate(dangoParts.prefab, tileStatus.tileTrans.position, tileStatus.tileTrans.localRotation) as GameObject;
            objDango.transform.SetParent(tileStatus.tileTrans);
            objDango.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);           // 親から継承されている場合、canvas情報等上記小変数が0になってしまうため。

            // 数値等最大値最小値をリセット
            RectTransform rc = objDango.GetComponent<RectTransform>();
            rc.anchorMin = new Vector2(ancMin, ancMin);
            rc.anchorMax = new Vector2(ancMax, ancMax);
            rc.offsetMin = rc.offsetMax = Vector2.zero;

            // 団子動作での生成も兼ねた処理をDangoListへ登録・数値はそのままTile情報を継承させる
            stBOARD_STATUS addDango = new stBOARD_STATUS();
            // The dangoList record takes the cell's type as it stood before this call. The new
            // type is stored in the grid only further down.
            addDango.setParameter(tileStatus.pos, tileStatus.type, tileStatus.tileTrans);
            addDango.dangoTrans = objDango.transform;
            dangoList.Add(addDango);

            // Sprite変更対応
            var dangoAct = objDango.transform.GetComponent<DangoAction>();
            if (dangoAct)
            {
                Debug.Log("PopDango - tile_type : " + tile_type + " : 団子の画像変更を行う。　※団子側の Script へ Sprite を渡す");
                // The sprite index is the enum value, for example 2 for green.
                dangoAct.dangoSprite = typeSprites[(int)tile_type];
            }

            // The prefab must carry an Animator, since it is used without a null check; isJump
            // plays the appearance animation.
            Animator anim = objDango.GetComponent<Animator>();
            anim.SetBool("isJump", true);
            tileStatus.dangoTrans = objDango.transform;
        }

        tileStatus.type = tile_type;
        tileList[(int)pos.y][(int)pos.x] = tileStatus;

        Debug.Log("PopDango - end : pos = " + pos + " / type = " + tile_type);
        return objDango;
    }

    /// <summary>
    /// 団子に関する動作を行います
    /// 団子が出現できる状態かどうか
    /// 団子は削除状態⇒破壊OK⇒動作
    /// </summary>

    private void DangoListCheck()
    {
        // Restarts isJump on each dumpling that PopDango registered. An entry without an Animator
        // only logs a warning.
        foreach (var value in dangoList)
        {

            Animator anim = value.dangoTrans.GetComponent<Animator>();
            if (anim)
            {
                anim.SetBool("isJump", true);
            }
            else
            {
                Debug.LogWarning("Anime無い");
            }
        }
    }

    /// <summary>
    /// Finds the highest colorsCount among the players, which is -1 for an empty list. For 1 to 4
    /// it uses the per-turn refill targets; any other value uses 1 and 1. Example: counts 0, 2 and
    /// 1 give 2, so addDangosWithTurn applies.
    /// </summary>
    public void SupplementTrunStart()
    {
        // 団子・妖キャラの補充処理
        int maxDango = -1;
        foreach (var chk in playerListMng.playerList_mst)
        {
            if (maxDango < chk.colorsCount)
            {
                maxDango = chk.colorsCount;
            }
        }

        int addDanngoCount;
        int addEnemyCount;
        // Zero falls to the default branch as well, so a start with no sets gives targets of 1 and
        // 1.
        switch (maxDango)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                addDanngoCount = playerListMng.addDangosWithTurn;
                addEnemyCount = playerListMng.addEnemysWithTurn;
                break;
            default:
                Debug.LogWarning("★SupplementTrunStart - 三色団子の数が例外です。");
                addDanngoCount = 1;
                addEnemyCount = 1;
                break;
        }

        // Each call fills its type up to a board total. The three character calls all become kuma1
        // inside SupplementEvents, so together they bring kuma1 up to addEnemyCount rather than
        // three times that.
        SupplementEvents(enBOARD_TYPE.pink, addDanngoCount);
        SupplementEvents(enBOARD_TYPE.white, addDanngoCount);
        SupplementEvents(enBOARD_TYPE.green, addDanngoCount);
        SupplementEvents(enBOARD_TYPE.kuma1, addEnemyCount);
        SupplementEvents(enBOARD_TYPE.mame1, addEnemyCount);
        SupplementEvents(enBOARD_TYPE.yuki1, addEnemyCount);
    }

    /// <summary>
    /// Creates objects for cells that have a type and a tile but no dumpling object. Off-board
    /// cells are passed with no object, so PopDango returns null and the warning branch runs for
    /// them.
    /// </summary>
    public void AllEventPop()
    {
        for (int y = 0; y < tileList.Count; y++)
        {
            for (int x = 0; x < tileList[y].Count; x++)
            {


                var tileStatus = tileList[y][x];

                if (tileStatus.type != enBOARD_TYPE.none
                && tileStatus.dangoTrans == null
                && tileStatus.tileTrans != null)
                {
                    var isType = true;
                    if (tileStatus.type == enBOARD_TYPE.outBoard)
                    {
                        isType = false;
                    }
                    // PopDango writes the type and its own dangoTrans into the grid. The
                    // write-back below repeats that from this method's copy.
                    GameObject objDango = PopDango(tileStatus.type, tileStatus.pos, isType);
                    if (objDango)
                    {
                        tileStatus.dangoTrans = objDango.transform;
                    }
                    else
                    {
                        Debug.LogWarning("★AllEventPop - 団子が生成できませんでした。");
                    }
                    tileList[y][x] = tileStatus;
                }
            }
        }

        foreach (var value in tileList)
        {
            foreach (var tileValue in value)
            {
                if (((tileValue.type != enBOARD_TYPE.none && tileValue.dangoTrans == null
                        && tileValue.tileTrans != null)))
                {
                }
            }
        }
    }

    /// <summary>
    /// 補充タイルを生成する
    /// </summary>
    /// <param name="add_type">補充するタイプ</param>
    /// <param name="add_max">盤面上の上限数</param>
    public void SupplementEvents(enBOARD_TYPE add_type, int add_max)
    {
        // デバック用計算式
        int loopCounter = 0;

        // 1.Get - 現在のボードに含まれる要素数を取得し、
        int boardTypeTotal = 0;

        //キャラ＝同じ種類のタイルを許可
        if (add_type == enBOARD_TYPE.mame1 || add_type == enBOARD_TYPE.yuki1)
        {
            // Characters are counted and placed as kuma1, matching what AddEvent stores.
            add_type = enBOARD_TYPE.kuma1;
        }

        while (true)
        {
            // Recounted on every pass, so each pass adds at most one cell. Example: a target of 3
            // with 1 green on the board makes two AddEvent calls.
            boardTypeTotal = GetTypeTotal(add_type);

            // 2.n個の場合、m個（例n=8, m=12）それぞれ m-n を実行し、SET処理を行う
            if (boardTypeTotal < add_max)
            {
                // If AddEvent gave up, it returns (0, 0). The following check stops the loop
                // unless that cell already holds this type.
                Vector2 getPos = AddEvent(add_type, 0);

                Debug.Log("SupplementEvents : " + getPos);
                // AddEvent has set the tile; a tile of another type means it gave up (no free tile).
                if (tileList[(int)getPos.y][(int)getPos.x].type != add_type) break;
                // pos 情報の登録と共に、イベント登録を行う
                stBOARD_STATUS addStatus = tileList[(int)getPos.y][(int)getPos.x];
                addStatus.type = add_type;
                tileList[(int)getPos.y][(int)getPos.x] = addStatus;
            }
            else
            {
                break;
            }

            // Post-increment: the loop stops after about a hundred passes even when the count
            // never reaches add_max.
            if (loopCounter++ > 100)
            {
                Debug.LogWarning("SupplementEvents - ★ループ数が規定値を超過しました。 =>  : " + 100);
                break;
            }
        }
    }

    /// <summary>
    /// Runs the event of the cell at pos (column, row) and returns whether there was one. An empty
    /// cell returns false and leaves everything unchanged. Otherwise it scores the event, plays its
    /// animation and sound, updates save statistics for the local player's own turn, and rewrites
    /// the cell type to none or getColors.
    /// </summary>
    private bool TypeAction(Vector2 pos)
    {
        bool isEvent = false;

        stBOARD_STATUS tileStatus = tileList[(int)pos.y][(int)pos.x];
        enBOARD_TYPE type = tileStatus.type;

        // 次の処理に応じて、変更が必要
        enBOARD_TYPE setType = enBOARD_TYPE.none;

        Debug.Log("TypeAction - begin / TYPE = " + type + " / pos = " + pos);

        Debug.Log("(" + pos + ") Event実行 : " + type);
        if (type == enBOARD_TYPE.none)
        {
            // 含む要素以外の場合は抜ける
            return isEvent;
        }

        // Called for every non-empty type, before any animation. For off-board cells dangoTrans is
        // null, since they never get an object.
        bool addScore = playerListMng.AddScore(type, tileStatus.dangoTrans);

        switch (type)
        {
            case enBOARD_TYPE.pink:
            case enBOARD_TYPE.white:
            case enBOARD_TYPE.green:
            case enBOARD_TYPE.kuma1:
            case enBOARD_TYPE.mame1:
            case enBOARD_TYPE.yuki1:
                // Keeps the world position, so the object stays where it was on screen while
                // leaving the tile. Later destruction of tiles then no longer takes it along.
                tileStatus.dangoTrans.SetParent(moyajiParts.parent, true);
                Animator anim = tileStatus.dangoTrans.GetComponent<Animator>();
                isEvent = true;
                break;
            case enBOARD_TYPE.outBoard:
                // Animationを行いたいため、trueを返す
                isEvent = true;
                break;
            case enBOARD_TYPE.getColors:
                // Animationを行いたいため、trueを返す
                isEvent = true;
                break;
        }

        switch (type)
        {
            case enBOARD_TYPE.pink:
            case enBOARD_TYPE.white:
            case enBOARD_TYPE.green:
                moyajiAction.SetAnimeAndChange(MoyajiAction.stMOYAJI_INFO.enANIME.isHappy);
                GameManagers.Sound.PlayAudio_ready(seAudioClips.getDango);
                Animator dangoAnim = tileStatus.dangoTrans.GetComponent<Animator>();
                dangoAnim.SetBool("isFadeout", true);
                // When a set is complete, the cell becomes getColors instead of empty. The
                // movement coroutine checks for this right after this call.
                if (playerListMng.IsGetColorsCheck(-1))
                {
                    setType = enBOARD_TYPE.getColors;
                }
                break;
            case enBOARD_TYPE.kuma1:
            case enBOARD_TYPE.mame1:
            case enBOARD_TYPE.yuki1:
                moyajiAction.SetAnimeAndChange(MoyajiAction.stMOYAJI_INFO.enANIME.isDamage);
                GameManagers.Sound.PlayAudio_ready(seAudioClips.lostDango);
                Animator dangoAnim_2 = tileStatus.dangoTrans.GetComponent<Animator>();
                dangoAnim_2.SetBool("isEscape", true);
                break;
            case enBOARD_TYPE.outBoard:
                moyajiAction.SetAnimeAndChange(MoyajiAction.stMOYAJI_INFO.enANIME.isEat);
                GameManagers.Sound.PlayAudio_ready(seAudioClips.outBoardSe);
                break;

            case enBOARD_TYPE.getColors:
                GameManagers.Sound.PlayAudio_ready(seAudioClips.getColorsSe);
                GameManagers.menu.CreateGuiObject(getColorsParts.prefab, moyajiPlayer.dangoTrans);
                break;
        }

        // Compares the local photon id with the current turn player's id, so each device counts
        // only its own turns.
        int photonId = GameManagers.BoardPhotonMng.GetYouPhotonId();
        int thisTurnPlayerId = playerListMng.GetPhotonIdForThisTurnPlayer();

        // 現在実行しているターンのPhotonIDを取得し、比較処理を行う
        if (!isPractice && photonId == thisTurnPlayerId)
        {
            switch (type)
            {
                case enBOARD_TYPE.pink:
                    SaveLoad.Data.playerInfo.getPinkTotal++;
                    break;
                case enBOARD_TYPE.white:
                    SaveLoad.Data.playerInfo.getWhiteTotal++;
                    break;
                case enBOARD_TYPE.green:
                    SaveLoad.Data.playerInfo.getGreenTotal++;
                    break;
                case enBOARD_TYPE.kuma1:
                    SaveLoad.Data.playerInfo.getKumaTotal++;
                    break;
                case enBOARD_TYPE.outBoard:
                    SaveLoad.Data.playerInfo.getOutBoardTotal++;
                    break;
                case enBOARD_TYPE.getColors:
                    SaveLoad.Data.playerInfo.getColorsTotal++;
                    break;
                default:
                    break;

            }
        }

        // Clears the event or leaves the getColors marker. The dangoTrans field on the record is
        // left as it was.
        tileStatus.type = setType;
        tileList[(int)pos.y][(int)pos.x] = tileStatus;

        Debug.Log("TypeAction - end (" + pos + ") EventEnd : " + tileList[(int)pos.y][(int)pos.x].type);
        return isEvent;
    }

    void TypeAction(enBOARD_TYPE board_type)
    {
    }

    /**
     * プレイヤーが乗っているマスの現在のタイルタイプ情報を取得する
     */
    private enBOARD_TYPE GetMoyajiOnTileType()
    {
        // Row is pos.y and column is pos.x, so this reads the cell under the piece.
        var tileStatus = tileList[(int)moyajiPlayer.pos.y][(int)moyajiPlayer.pos.x];
        enBOARD_TYPE type = tileStatus.type;

        return type;
    }

    /// <summary>
    /// 盤面状況から対象タイルの総数を返す
    /// </summary>
    /// <param name="board_type">指定したタイプを判定</param>
    int GetTypeTotal(enBOARD_TYPE board_type)
    {
        Debug.Log("GetTypeTotal begin - type:" + board_type);

        // Counts exact type matches across the grid. Because characters are stored as kuma1, a
        // count of mame1 or yuki1 is always 0.
        int cnt = 0;

        foreach (var row_value in tileList)
        {
            foreach (var column_value in row_value)
            {
                if (column_value.type == board_type)
                {
                    cnt++;
                }
            }
        }
        Debug.Log("GetTypeTotal end - type:" + board_type + " / count = " + cnt);

        return cnt;
    }

    stBOARD_STATUS GetSortBoardList()
    {
        // A default record, whose type reads as pink (value 0) rather than none.
        stBOARD_STATUS rtn_list = new stBOARD_STATUS();

        return rtn_list;
    }

    /// <summary>
    /// 指定座標にイベントが存在するか判定する
    /// </summary>
    bool CheckTypeWithPos(Vector2 pos)
    {
        // true for any non-none type, including outBoard and getColors. pos must lie on the board.
        bool check = false;

        stBOARD_STATUS tileStatus = tileList[(int)pos.y][(int)pos.x];

        // typeがnone以外の項目が存在する場合はtrue
        if (tileStatus.type != enBOARD_TYPE.none)
        {
            check = true;
        }

        return check;
    }

    void SetBoardType()
    {
    }

    /// <summary>
    /// Called only from the end of the movement coroutine, while the mode is still moveAction.
    /// </summary>
    void ChangeNextMode()
    {
        roundMng.NextRound();
    }

    // 練習モードを開始する
    public void PracticeStart()
    {
        // Adds three CPU entrants with id -1, repaints the list, enters practice mode and switches
        // the game mode to gameStart.
        playerListMng.AddPlayerPanel(-1, "練習CPU_1", PlayerListManager.enENTRANT.cpu);
        playerListMng.AddPlayerPanel(-1, "練習CPU_2", PlayerListManager.enENTRANT.cpu);
        playerListMng.AddPlayerPanel(-1, "練習CPU_3", PlayerListManager.enENTRANT.cpu);
        playerListMng.RepaintAllPlayerList();
        isPractice = true;
        GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameStart;
    }

    /// <summary>
    /// Scores every direction 0 to 3 at each depth from 1 to the level's depth, using GetMoveSafety
    /// from target_pos, or from the piece when target_pos.x is negative. It keeps only the
    /// candidates with the top score and returns one of them at random as (direction, depth).
    /// GetMoveSafety reads imageTile_main, so that snapshot must be set first.
    /// </summary>
    public Vector2 GetCpuMove(Vector2 target_pos, bool is_moyaji_pos = false, int moveTurn = 1)
    {
        Debug.Log("GetCpuMove - begin : target_pos = " + target_pos);
        List<Vector3> cpuVectorList = new List<Vector3>();        // x:方向, y:深さ, z:ソート用乱数

        Vector2 cpuPos;
        int safeCounter = -1;
        int befCounter = -1;
        int depth = 3;      // 動く深さ
        int safeAdd = 0;

        // Example: at low, depth is 1, or 2 when the roll is under 40, meaning 40 of the 100
        // values. Normal gives 2 or 3, and high always gives 3. safeAdd applies only when moveTurn
        // is above 1.
        switch (cpuLevel)
        {

            case enCPU_LEVEL.low:
                depth = 1;
                if (UnityEngine.Random.Range(0, 100) < 40)
                {
                    depth = 2;
                }
                safeAdd = 2;
                break;
            case enCPU_LEVEL.normal:
                depth = 2;
                if (UnityEngine.Random.Range(0, 100) < 40)
                {
                    depth = 3;
                }
                safeAdd = 1;
                break;
            case enCPU_LEVEL.high:
                depth = 3;
                safeAdd = 0;
                break;

        }

        cpuVectorList.Clear();
        for (int i = 0; i < 4; ++i)
        {
            for (int j = 1; j <= depth; ++j)
            {

                // The score is -1 for a path that leaves the board or meets kuma1; otherwise it is
                // the number of dumplings on the path.
                safeCounter = GetMoveSafety(i, j, target_pos);

                // Example: at normal, a path with two dumplings is capped to 1 and ties with a
                // path holding one.
                if (safeCounter > (int)cpuLevel)
                {
                    safeCounter = (int)cpuLevel;
                }
                if (moveTurn> 1)
                {
                    safeCounter += safeAdd;
                }

                // A higher score discards all earlier candidates. befCounter starts at -1, the
                // lowest possible score, so the first candidate is always kept and the list is
                // never empty afterwards.
                if (befCounter < safeCounter)
                {
                    Debug.LogWarning("GetCpuMove - clear");
                    befCounter = safeCounter;
                    cpuVectorList.Clear();
                }
                if (befCounter == safeCounter)
                {
                    cpuVectorList.Add(new Vector3(i, j, UnityEngine.Random.Range(0, 10000)));
                }
                else if (befCounter < safeCounter)
                {
                    Debug.LogWarning("★値異常" );
                }
            }
        }

        Debug.LogWarning("GetCpuMove - 要素数：" + cpuVectorList.Count);
        if (cpuVectorList.Count <= 0)
        {
            Debug.LogWarning("★CPUListの要素が存在しません！ 0,0 の値を返します. - GetCpuMove");
            cpuPos = new Vector2(0, 0);
        }

        // Sorting on the random z picks a random candidate among the tied ones. z stays below
        // 10000, so the subtraction cannot overflow.
        cpuVectorList.Sort((info1, info2) => (int)info1.z - (int)info2.z);

        // Converting the Vector3 to a Vector2 drops z, leaving x as the direction and y as the
        // depth.
        cpuPos = cpuVectorList[0];

        Debug.Log("GetCpuMove - end : target_pos = " + target_pos);

        return cpuPos;
    }

    /// <summary>
    /// Walks depth cells in dir from target_pos, or from the piece when target_pos.x is negative,
    /// on the live tileList. It returns false as soon as the walk leaves the board or meets kuma1.
    /// The do-while checks at least one cell even when depth is 0 or less.
    /// </summary>
    public bool IsMoveSafety(int dir, int depth, Vector2 target_pos, bool is_moyaji_pos = false)
    {
        Debug.Log("IsMoveSafety");

        bool isSafety = true;
        int posX = (int)moyajiPlayer.pos.x;
        int posY = (int)moyajiPlayer.pos.y;

        Debug.Log("IsMoveSafety - begin" );

        if(target_pos.x >= 0)
        {
            posX = (int)target_pos.x;
            posY = (int)target_pos.y;
        }

        // Example: from (3, 2) moving right with depth 2, it checks (4, 2) and then (5, 2).
        do
        {

            switch ((enCHAR_DIR)dir)
            {
                case enCHAR_DIR.up:
                    posY--;
                    break;
                case enCHAR_DIR.right:
                    posX++;
                    break;
                case enCHAR_DIR.down:
                    posY++;
                    break;
                case enCHAR_DIR.left:
                    posX--;
                    break;
            }

            if (posX < 0 || posY < 0
            || posX >= tileParts.pave.x || posY >= tileParts.pave.y)
            {
                isSafety = false;
                break;
            }
            else
            {
                stBOARD_STATUS tile = tileList[posY][posX];
                Debug.Log("IsMoveSafety - Loop : (" + posX + "," + posY + ") = " + tile.type);
                if (tile.type == enBOARD_TYPE.kuma1)
                {
                    isSafety = false;
                    break;
                }
            }
            --depth;
        } while (depth > 0);

        Debug.Log("IsMoveSafety - end / isSafe = " + isSafety + "/ dir = " + dir + "/ depth = " + depth);
        return isSafety;
    }

    /// <summary>
    /// Same walk as IsMoveSafety, but on the imageTile_main snapshot and returning a score. It
    /// returns -1 when the walk leaves the board or meets kuma1, and otherwise the number of pink,
    /// white or green cells passed. The loop counts down a copy of depth, so the depth printed at
    /// the end is the value passed in.
    /// </summary>
    public int GetMoveSafety(int dir, int depth, Vector2 target_pos)
    {
        Debug.Log("GetMoveSafety");

        int safePoint = 0;
        int baseDepth = depth;
        int posX = (int)moyajiPlayer.pos.x;
        int posY = (int)moyajiPlayer.pos.y;

        if (target_pos.x >= 0)
        {
            posX = (int)target_pos.x;
            posY = (int)target_pos.y;
        }

        Debug.Log("GetMoveSafety - begin : 基準座標= " + posX + ", " + posY + ")");

        do
        {

            switch ((enCHAR_DIR)dir)
            {
                case enCHAR_DIR.up:
                    posY--;
                    break;
                case enCHAR_DIR.right:
                    posX++;
                    break;
                case enCHAR_DIR.down:
                    posY++;
                    break;
                case enCHAR_DIR.left:
                    posX--;
                    break;
            }

            if (posX < 0 || posY < 0
            || posX >= tileParts.pave.x || posY >= tileParts.pave.y)
            {
                safePoint = -1;
                break;
            }
            else
            {
                // imageTile_main must be set beforehand by ImageTile_init or SetImageTileMove;
                // otherwise this indexing fails.
                stBOARD_STATUS tile = imageTile_main[posY][posX];
                Debug.Log("IsMoveSafety - Loop : (" + posX + "," + posY + ") = " + tile.type);
                if (tile.type == enBOARD_TYPE.kuma1)
                {
                    safePoint = -1;
                    break;
                }
                else if (
               tile.type == enBOARD_TYPE.pink
            || tile.type == enBOARD_TYPE.white
            || tile.type == enBOARD_TYPE.green)
                {
                    // Example: a path of pink then empty scores 1, while a path of pink then kuma1
                    // scores -1.
                    safePoint++;
                }
            }
            --baseDepth;
        } while (baseDepth > 0);

        Debug.Log("IsMoveSafety - end / isSafe = " + safePoint + "/ dir = " + dir + "/ depth = " + depth);
        return safePoint;
    }

    
    /// <summary>
    /// The List copy constructor copies the row references only, so the snapshot shares its row
    /// lists with tileList. Cell writes through either list show in both.
    /// </summary>
    public void ImageTile_init()
    {
        imageTile_main = new List<List<stBOARD_STATUS>>(tileList);
    }
    /// <summary>
    /// Assignment shares the list object, so afterwards both fields refer to the same list.
    /// </summary>
    public void ImageTile_commit()
    {
        imageTile_main = imageTile_sub;
    }
    /// <summary>
    /// The reverse assignment, again sharing one list object between both fields.
    /// </summary>
    public void ImageTile_rollback()
    {
        imageTile_sub = imageTile_main;
    }
    /// <summary>
    /// Takes a new snapshot in the same way as ImageTile_init, then walks depth cells in dir
    /// starting from (0, 0). Each cell on the board is read and written back unchanged, and cells
    /// off the board are skipped.
    /// </summary>
    public void SetImageTileMove(int dir, int depth)
    {
        Vector2 movePos = new Vector2(0.0f, 0.0f);
        int baseDepth = depth;

        imageTile_main = new List<List<stBOARD_STATUS>>(tileList);
        do
        {

            switch ((enCHAR_DIR)dir)
            {
                case enCHAR_DIR.up:
                    movePos.x += 0;
                    movePos.y += -1;
                    break;
                case enCHAR_DIR.right:
                    movePos.x += 1;
                    movePos.y += 0;
                    break;
                case enCHAR_DIR.down:
                    movePos.x += 0;
                    movePos.y += 1;
                    break;
                case enCHAR_DIR.left:
                    movePos.x += -1;
                    movePos.y += 0;
                    break;
            }

            // Walk positions off the board are skipped without ending the loop.
            if (movePos.x < 0 || movePos.y < 0
            || movePos.x >= tileParts.pave.x || movePos.y >= tileParts.pave.y)
            {
            }
            else
            {
                // 先に読み込み
                stBOARD_STATUS tileStatus = imageTile_main[(int)movePos.y][(int)movePos.x];
                imageTile_main[(int)movePos.y][(int)movePos.x] = tileStatus;
            }

            --depth;
        } while (depth > 0);
    }

    /// <summary>
    /// Instantiates the prefab at the contents' position, parents it there and resets its scale to
    /// 1. For GUI objects it also zeroes the rect offsets, so the object fills its anchor area.
    /// </summary>
    private GameObject CreateGuiObject(GameObject prefab, Transform contents, bool isGui = true)
    {
        var meterModel = prefab as GameObject;

        // インスタンス化 これで見えるようになる
        GameObject obj = Instantiate(meterModel, contents.position, contents.localRotation) as GameObject;
        // SetParent keeps the world position here, so the object stays where Instantiate placed
        // it.
        obj.transform.SetParent(contents);

        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);       // メモ 親から継承されている場合、canvas情報等上記小変数が0になってしまうため。

        if (isGui)
        {
            // 数値等最大値最小値をリセット
            RectTransform rc = obj.GetComponent<RectTransform>();
            rc.offsetMin = Vector2.zero;
            rc.offsetMax = Vector2.zero;
        }
        return obj;
    }

    // 現在のターンのプレイヤーが自分の端末か否かを判定する
    public bool IsThisMoveMyPlayer()
    {
        // true when the local photon id matches the player whose turn it is, that is, the player
        // moving the piece.
        int photonId = GameManagers.BoardPhotonMng.GetYouPhotonId();
        // モヤ字を動かしているのがあなたの端末か否か
        int thisTurnPlayerId = playerListMng.GetPhotonIdForThisTurnPlayer();
        return photonId == thisTurnPlayerId;
    }

    // vs-C じゃんけん実行時、周回プレイヤーが操作できるかどうか判定を行う
    public bool IsThisTurnMyPlayer()
    {
        // Same comparison, but against the current round's player instead of the turn player.
        int photonId = GameManagers.BoardPhotonMng.GetYouPhotonId();
        int thisRoundPlayerId = playerListMng.GetPhotonIdForThisRoundPlayer();
        return photonId == thisRoundPlayerId;
    }
}
