/*
 * Drives the game's mode state machine, where every assignment to GameMode runs the outgoing
 * mode's teardown (modeTerm), switches typeMode, runs the incoming mode's setup (modeInit) and
 * then sends the new mode to other players through PlayerModeUpdate. Timed transitions work by
 * setting timeNext and nextMode during setup. Update counts timeNext down each frame and assigns
 * nextMode to GameMode when it reaches zero. That lets gameStart, roundStart and movePopup chain
 * into the next mode on their own. Setup and teardown call the shared managers on GameManagers for
 * menus, board, players, sound and networking.
 */
using UnityEngine;

public class ModeManager : MonoBehaviour {

	//初期ModeのEnum保管
	public enGAME_MODE defaultStatus = enGAME_MODE.none;

	public int wahoiInt;
	public GameObject bestTimeObject;

	//ゲームモードEnum
	public enum enGAME_MODE { none , readyStay , gameStart , roundStart , shufflePlayer , selectCard , movePopup , moveAction , roundResult , gameResult , pause , };

	//ゲームモード
	private enGAME_MODE typeMode;
	//非同期処理等での、次のゲームモードが格納される
	private enGAME_MODE _nextMode;
	//非同期処理用ゲームモード
	public enGAME_MODE nextMode {
		get {
			return _nextMode;
		}
		set {
			// Setting the pending mode also restarts timeChanged, so elapsed time counts from when
			// the transition was scheduled.
			_nextMode = value;
			this.timeChanged = 0.0f;
		}
	}
	//ゲームモード遷移後の経過秒数保管
	public float timeChanged { get; set; }
	//次のゲームモードへ遷移するまでの秒数保管
	public float timeNext { get; set; }


	//モード変更時のサウンド格納変数
	public stSE_MODECHANGE modeChangeSe;
	[System.Serializable]
	public struct stSE_MODECHANGE {
		public AudioClip gameStartSe;
		public AudioClip roundStart;
		public AudioClip turnChangeSe;
		public AudioClip gameResultSe;
	}

	//ルームコンテナ
	public RoomBoard roomBoard;


	//DefaultStatusアクセサ
	public enGAME_MODE DefaultStatus {
		get {
			return defaultStatus;
		} set {
			Debug.Log("wahhoui");
			defaultStatus = value;
		}
	}



	//ゲームモード初期化
	void Start() {
		// typeMode starts as none, so this first assignment runs the no-op teardown for none and
		// then the setup for the default mode.
		this.GameMode = DefaultStatus;//default状態を、現在ステータスに格納することで、初期化処理を自動で行わせる
	}

	void Update() {
		this.checkNextMode();
	}

	//nextMode処理を非同期処理へ遷移させる為のチェッカー
	int checkNextMode(){
		//指定された時間が存在する場合
		if( this.timeNext > 0.0f ){
			//減算し
			this.timeNext -= Time.deltaTime;
			//0秒になったら
			if( this.timeNext <= 0.0f ){
				this.timeNext = 0.0f;//.00001秒等、超微妙な値が残ってしまう事を防ぐ為、0を代入する
				// Going through the GameMode setter runs teardown and setup, and that setup may
				// set a fresh timeNext, which chains timed modes.
				this.GameMode = this.nextMode;
			}
		}else{
			// timeChanged only grows while no timed transition is pending.
			this.timeChanged += Time.deltaTime;
		}
		return 0;
	}

	//モード変更時の初期化
	//GameMode = modeNo; での代入時に呼ばれる
	int modeInit(){
		//初期化開始のログ
		Debug.Log("ゲームモード変更時の初期化処理 - begin : " + GameMode);

		// The chat log line is added only in the Windows editor and only when a chat manager is
		// present.
		if( Application.platform == RuntimePlatform.WindowsEditor )
		if( GameManagers.Chat ){
			GameManagers.Chat.AddLog("GameMode => "+ GameMode);
		}

		//モードにより処理を分岐
		switch( GameMode ){
		//初期モード
		case enGAME_MODE.none:
			break;

		//待機時
		case enGAME_MODE.readyStay:
			//メニューに[ready]を追加
			GameManagers.menu.AddBox( MenuManager.enMenu.readyButton , false );
			roomBoard.RoomInfoUpdate();
			break;


		//ゲーム開始時
		case enGAME_MODE.gameStart:
			//三秒間処理を待ち
			timeNext = 3.1f;//0.1f秒の猶予期間を盛ります（スタートの合図音を鳴らす為）
			nextMode = enGAME_MODE.roundStart;
			//スタートのメニューを追加
			GameManagers.menu.AddBox( MenuManager.enMenu.startGame , false );

			//ルーム開始と同時にルーム自体を不可視にする
			GameManagers.BoardPhotonMng.ChangeRoomOpen(false);
			//boardを初期化
			GameManagers.BoardList.BoardStart();
			//全PlayerListを再表示
			GameManagers.PlayerList.RepaintAllPlayerList();
			//部屋情報を再表示
			this.roomBoard.RoomInfoUpdate();
			//スタートの効果音を鳴らす
			GameManagers.Sound.PlayAudio_ready( modeChangeSe.gameStartSe );
			break;


		//selectMode 全クリ開始時
		case enGAME_MODE.roundStart:
			//すぐに待機状態へ遷移する
			timeNext = 0.1f;
			// Example chain: gameStart waits 3.1 s, roundStart then waits 0.1 s, and shufflePlayer
			// sets no timer, so it stays until GameMode is assigned elsewhere.
			nextMode = enGAME_MODE.shufflePlayer;
			break;

		//シャッフル
		case enGAME_MODE.shufflePlayer:
			//ラウンドスタートの演出
			PopupText("シャッフル");
			break;


		//ターン変更時
		case enGAME_MODE.selectCard:
			GameManagers.menu.Message.DeleteMessage();//メニューメッセージを削除
			GameManagers.menu.Message.AddMessage("カードを選んで下さい。" , PopMessageManager.enICON_MESSAGE.information , -1.0f );//メニューメッセージを追加

			//全Playerの待機ステータスを初期化
			GameManagers.PlayerList.ResetAllReady();
			Debug.LogWarning("Ready初期化後の状態確認" + GameManagers.PlayerList.CheckAllReady() );

			//boardのクラッカーアニメーションを開始
			GameManagers.CardMng.ChangeAnime(true);//新クラッカーアニメーション処理


			//新規生成判定の処理がホストで行われているかどうかのチェック
			Debug.LogWarning("ModeInit - selectCard - dang新規生成判定 - begin");
			// Only the master client fills the board, sends it with SendBoardInfo and pops the
			// board events.
			if( GameManagers.BoardPhotonMng.IsMasterClient() ){
				Debug.LogWarning("ModeInit - selectCard - dang新規生成判定 - in");
				//ManagerListに保管されたマネージャースクリプトの関数を呼び出し
				GameManagers.BoardList.SupplementTrunStart();
				GameManagers.BoardPhotonMng.SendBoardInfo(false);//BoardListと同期
                GameManagers.BoardList.AllEventPop();

			}
			Debug.LogWarning("ModeInit - selectCard - dang新規生成判定 - end");

			GameManagers.Sound.PlayAudio_ready( modeChangeSe.roundStart );
			break;


		//ターン移動開始時 移動演出
		case enGAME_MODE.movePopup:
			// After about 1.3 s of frames, checkNextMode moves on to moveAction.
			timeNext = 1.3f;
			nextMode = enGAME_MODE.moveAction;
			
			//Playerの移動演出
			GameManagers.PlayerList.PopupMove();

			GameManagers.Sound.PlayAudio_ready( modeChangeSe.turnChangeSe );
			break;

		//移動アクション
		case enGAME_MODE.moveAction:
			//Playerの移動演出
			GameManagers.PlayerList.PlayerMove();
			break;


		//ラウンド結果発表
		case enGAME_MODE.roundResult:
			PopupText( "Round 修了！" );
			break;

		//ゲーム結果発表
		case enGAME_MODE.gameResult:
			PopupText( "gameResult " );
			//勝負ゲーム終了メニュー
			GameManagers.menu.AddBox( MenuManager.enMenu.resultGame , false );

			GameManagers.Sound.PlayAudio_ready( modeChangeSe.gameResultSe );


			//ルーム情報を可視化
			GameManagers.BoardPhotonMng.ChangeRoomOpen( true );

			break;

		//ポーズ中
		case enGAME_MODE.pause:
			break;
			
		default:
			break;

		}

		// Runs after every mode's setup, including none and pause, so each change is sent when a
		// room is connected.
		this.PlayerModeUpdate();

        return 0;
	}

	/// <summary>
	/// プレイヤー情報のGameMode情報を更新し、RPCで送信するモードチェック関数
	/// </summary>
	void PlayerModeUpdate() {
		Debug.Log("☆PlayerModeUpdate - begin");
        // With no board network manager a warning is logged and nothing is sent. With a manager
        // but no connected room, nothing is sent and no warning appears.
        if( GameManagers.BoardPhotonMng ){
            if( GameManagers.BoardPhotonMng.IsRoomConnect() ){

				Debug.Log("☆SendPlayerMode 開始");
				//PlayerModeの変更情報を他のユーザーへ伝達
				GameManagers.BoardPhotonMng.SendPlayerMode();

            }//ルーム接続中
        }else{
            Debug.LogWarning("☆GameManagers.BoardPhotonMng が存在しません。");
        }
		Debug.Log("☆PlayerModeUpdate - end");
		return;
    }

	//モード終了時の終了処理
	//GameMode = modeNo; での代入時の処理で、modeInit処理の前に呼ばれる
	int modeTerm(){
		//特にログは残さず、モード変更ログから追える仕様に


		//モードにより処理を分岐
		switch( GameMode ){
		//初期モード
		case enGAME_MODE.none:
			break;

		//待機時
		case enGAME_MODE.readyStay:
			//readyボタンの削除
			GameManagers.menu.DeleteBox( MenuManager.enMenu.readyButton );
			GameManagers.menu.Message.DeleteMessage();//メニューメッセージを削除
			break;


		//ゲーム開始時
		case enGAME_MODE.gameStart:
			break;


		//selectMode 全クリ開始時
		case enGAME_MODE.roundStart:
			break;

		//シャッフル
		case enGAME_MODE.shufflePlayer:
			//ゲーム開始時の演出
			GameManagers.BoardList.roundMng.PopupRound();
			break;

		//ターン変更終了時
		case enGAME_MODE.selectCard://ターン変更終了時・カード選択時
			//boardのクラッカーアニメーションを終了
			GameManagers.CardMng.ChangeAnime(false);//新クラッカーアニメーション処理

			GameManagers.menu.Message.DeleteMessage();//メニューメッセージを削除
			break;

		//移動演出開始時
		case enGAME_MODE.moveAction:
			// Leaving moveAction fades out the cards that were not chosen.
			GameManagers.PlayerList.trunCardObject.GetComponent<TrunCardTask>().CardFadeout();//選ばれなかったカードをフェードアウト
			break;

		//ラウンド結果発表
		case enGAME_MODE.roundResult:
			break;

		//ゲーム結果発表
		case enGAME_MODE.gameResult:
			// Leaving gameResult clears the rooms, resets every player's ready flag and deletes
			// CPU players before the next mode's setup.
			GameManagers.BoardList.GameTerm();//全ルームを削除
			GameManagers.PlayerList.ResetAllReady();//全Playerを未ReadyへFalse変更
			//CPUを削除
			GameManagers.PlayerList.DeleteCpu();

			break;

		//ポーズ中
		case enGAME_MODE.pause:
			break;
			
		default:
			break;

		}


		return 0;
	}

	void UpdateBestTime(){
		// The best-time object is shown and the save is written only when checkBest returns true.
		if(GameManagers.Value.elapsedTime.checkBest()){
			this.bestTimeObject.SetActive(true);
			SaveLoad.Save();
		}
	}

	public void PopupText( string pop_text ){

		Debug.Log( "PopupText - begin (Menu側のコール。追々、RoundManagerにて管理予定" );

		// AddBox returns the created popup, and its RoundPop text is replaced with the given
		// string.
		GameObject pop = GameManagers.menu.AddBox( MenuManager.enMenu.roundPop,false );

		//内容変更
		pop.GetComponent<RoundPop>().roundValue = pop_text;

	}


	//ゲームモードの変更時の処理
	public enGAME_MODE GameMode {
		get {
			return typeMode;
		} set {

			//もし非同期処理が実行中だったら
			if( this.timeNext > 0.0f ){
				string message = "nextMode遷移処理を中断しました（ゲーム続行に支障はありません）（理由：" 
					+ "nextMode遷移中にGameModeが変更された為" +"）" + this.timeNext;

				Debug.LogWarning( message);

				this.timeNext = 0.0f;
			}

			// The outgoing mode is kept only for the log line below.
			enGAME_MODE gameMode = typeMode;

			// modeTerm switches on GameMode, so it must run before typeMode is overwritten or it
			// would tear down the incoming mode instead.
			modeTerm();//前モードの終了処理
			// Assigning the current mode again still runs both its teardown and its setup.
			typeMode = value;//初期化
			modeInit();//モードを開始
			// Reset after setup, so the new mode's elapsed time starts from zero.
			timeChanged = 0.0f;

			Debug.Log( "ゲームモード変更：" + gameMode + " → " + typeMode );

		}
	}

	//次のモードへ移行
	public float ModeChangeNext() {
		// Steps to the next enum value by writing typeMode directly, so no teardown, setup or
		// network send runs.
		typeMode = typeMode + 1;

		// Reaching pause wraps to none: gameResult + 1 is pause, which becomes none, so this
		// stepping never lands on pause.
		if( typeMode == enGAME_MODE.pause ){
			typeMode = enGAME_MODE.none;
		}

		return 0;
	}
}
