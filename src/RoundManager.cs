/*
 * Tracks whose move it is with three nested cyclic counters: move, turn (trun) and round. Each
 * counter wraps at a player count and reports when it returns to its start seat. Advancing move
 * cascades: a finished lap of moves advances the turn, and a finished lap of turns advances the
 * round. Each step sets GameManagers.Mode.GameMode and counts stayTurn toward the result screen.
 * The cursor pivot and a popup show the current seat and the round-turn numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundManager : BoardManager {

	public RectTransform playerCursorRectTrans;

    public Text drawRoundText;

	/// <summary>
	/// Counts down on each unwrapped turn advance and each round advance; reaching 0 switches the
	/// game to gameResult.
	/// </summary>
	public int stayTurn;

	public stROUND roundAdmin;

	public int maxPlayers = 4;

	/// <summary>
	/// stROUND and stLOOP are structs, so reading roundAdmin.move into a local makes a copy that
	/// changes nothing until it is assigned back.
	/// </summary>
	public struct stROUND{
		public stLOOP round;
		public stLOOP trun;
		public stLOOP move;

		public stROUND(int value){
			round = new stLOOP ();
			trun = new stLOOP ();
			move = new stLOOP ();
			round.maxPlayer = trun.maxPlayer = move.maxPlayer = value;
		}


		public struct stLOOP{
			public int now;
			public int start;
			public int maxPlayer;

			public stLOOP(int value){
				now = start = 0;
				maxPlayer = value;
			}

			/// <summary>
			/// Advances now by one, wraps to 0 at maxPlayer, and returns true when it lands back on
			/// start. Example: with maxPlayer 4, start 1 and now 3, the call gives now 0 and false;
			/// the next call gives now 1 and true.
			/// </summary>
			public bool NextLoop(){
				bool ret = false;

				if( maxPlayer <= ++now ){
					now = 0;
				}
				if( now == start ){
					ret = true;
				}
				Debug.Log("NextLoop : " + now + " / " + maxPlayer + " / " + start + " : " + ret);
				return ret;
			}
			/// <summary>
			/// Moves the lap's starting seat one forward with the same wrap and restarts now there;
			/// start 3 of 4 becomes 0.
			/// </summary>
			public void PlusStart(){
				if( ++start >= maxPlayer ){
					start = 0;
				}
				now = start;
			}
		};
	};
	
	public enum enROUND{
		round = 0
		,trun
		,move
	};

	// Use this for initialization
	void Start (){
		roundAdmin = new stROUND (maxPlayers);
	}
	
	// Update is called once per frame
	void Update () {
        //	DEBUG専用処理
        if ( (Application.platform == RuntimePlatform.WindowsEditor ) 
            && Input.GetKeyDown(KeyCode.L)
            ){
            Debug.Log("[debug]L キーを押下した");
            Debug.Log("＜＜＜ ROUND 数の表記 ＞＞＞ / " 
                + "move = " + roundAdmin.move.now        //  現在の番号
                + " / " + "trun = " + roundAdmin.trun.now
                + " / " + "round = " + roundAdmin.round.now
            );  
        }
	}

	/*================================================================================
	 * ラウンド初期化
	 ================================================================================*/
	public void RoundInit( int max_players ){
		maxPlayers	= max_players;
		roundAdmin	= new stROUND( maxPlayers );

		// A very large wrap keeps round numbers climbing instead of cycling. NextRound(false) only
		// places the cursor and does not advance anything.
		roundAdmin.round.maxPlayer	= 999999;
		NextRound (false);

		stayTurn = 999999;
	}
	
	/*================================================================================
	 * 現在のスタート番号の次の人(cpu or player)に回す
	 ================================================================================*/
	public void NextRound( bool flg = true ){
		Debug.LogWarning("NextRound");

		if (flg) {
			NextRound( enROUND.move );
		}
		
		// Pivot is measured in units of the rect's own size, so pivot.y = seat + 1 shifts the
		// cursor one cursor-height per seat; move.now 2 gives pivot.y 3.
		Vector2 value	= playerCursorRectTrans.pivot;
		value.y = roundAdmin.move.now + 1;
		playerCursorRectTrans.pivot	= value;
	}

	/*================================================================================
	 * ターンを終了させ、次に回す
	 ================================================================================*/
	public void EndTurn(){
		Debug.Log("EndTurn - begin");

		int i = 0;
		stROUND.stLOOP move	= new stROUND.stLOOP();
		
		// Each pass steps a copy of move. While the step does not close the lap, it is stored and
		// the loop continues, skipping the remaining seats. The closing step is not stored:
		// NextRound() repeats it on roundAdmin.move and cascades into the turn. Example: with 4
		// seats, start 0 and now 1, the loop stores 2, then 3, and the third pass closes the lap.
		// At most 50 passes run.
		while (true) {
			move				= roundAdmin.move;

			int before			= roundAdmin.trun.now;

			//ROUND
			bool isNext			= move.NextLoop();

			/////////////////////////////////////
			//	MyRoom モード時の不具合修正
			/////////////////////////////////////
			if (isNext) {		// nowが startで一周し終わったのであれば...
				Debug.LogWarning("isNextMode: true");
				NextRound ();
				break;
			} else {
				Debug.LogWarning("isNextMode: false");
				roundAdmin.move = move;
			}

			//	たまにループを知らず止められないので
			//   念のため抜けれるように？？
			if( ++i >= 50 ){
				break;
			}
		};

	//	無限ループしてないか念のため確認
		if( i > 48 )		Debug.LogWarning("無限ループ");

		Debug.Log("EndTurn - end loop:" + i);
    }

	/*================================================================================
	 * 次のモードへと状態を変更する
	 ================================================================================*/
	private void NextRound( enROUND round ){
		// loop is a copy of the chosen counter, and each case below writes it back into roundAdmin
		// before cascading.
		stROUND.stLOOP loop	= new stROUND.stLOOP();

		///////////////////////////////
		//	パラメーターのコピー
		///////////////////////////////
		switch(round){
		case enROUND.round:
			loop = roundAdmin.round;
			break;
		case enROUND.trun:
			loop = roundAdmin.trun;
			break;
		case enROUND.move:
			loop = roundAdmin.move;
			break;
		default:
			break;
		}

		Debug.Log("NextRound : " + round);
		bool flg = loop.NextLoop();

		///////////////////////////////
		//	動作
		///////////////////////////////
		
		switch(round){
		case enROUND.move:
			roundAdmin.move	= loop;

            // A finished lap of moves advances the turn; otherwise the next seat's move begins
            // with movePopup.
            if (flg) {
                NextRound(enROUND.trun);
            } else {
				Debug.LogWarning("◆モード遷移：移動準備");
                GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.movePopup;
            }
			break;
			
		case enROUND.trun:
			roundAdmin.trun	= loop;
			Debug.LogWarning("roundAdmin.trun: " + roundAdmin.trun.now + " / " + roundAdmin.trun.start);

			// A finished lap of turns advances the round. Otherwise PlusStart, called through the
			// field, shifts the stored move start, and stayTurn chooses between gameResult and a
			// new selectCard phase with the popup.
			if (flg) {
				/////////////////////////
				//	ROUND繰り下がり
				/////////////////////////
				NextRound(enROUND.round);
			} else {
				/////////////////////////
				//	MOVE繰り下げ
				/////////////////////////
				roundAdmin.move.PlusStart();

				if( --stayTurn <= 0 ){
					GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameResult;
				} else {
					Debug.LogWarning("◆モード遷移：カード選択");
					GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.selectCard;
					PopupRound();
				}

			}
			break;

		case enROUND.round:
			Debug.LogWarning("★ NextRound dayo");
			roundAdmin.round	= loop;

			// A round advance also counts stayTurn down; if play continues, the first mover shifts
			// and the mode becomes shufflePlayer.
			if( --stayTurn <= 0 ){
				GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameResult;
			} else {
				//	ラウンドが繰り下がったら、スタートの人を一人前にスキップ
				roundAdmin.move.PlusStart();

				GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.shufflePlayer;
			}
			Debug.LogWarning("モード遷移：ラウンドリザルト");

			break;

		default:
			Debug.LogWarning("NextRound - ModeNext 例外処理");

			break;
		}
	}


	/*================================================================================
	 * カード選択モードへの移行
	 ================================================================================*/

	private void ChangeModeSelectCard(){

	}


	/*================================================================================
	 * ラウンドポップアップを表示する
	 ================================================================================*/

	public void PopupRound(){
		Debug.LogWarning("PopupRound - begin");

		// Counters are 0-based and shown 1-based, so round.now 0 and trun.now 2 display as 1-3.
		string pop = "ラウンド " + ( roundAdmin.round.now + 1 ) + "-" + (roundAdmin.trun.now + 1)   ;
		PopupText( pop );

		Debug.Log("PopupRound - end");
	}

	/*================================================================================
	 * ラウンドポップアップを表示する
	 ================================================================================*/

	private void PopupText( string pop_text ){
		Debug.Log("PopupText - begin");

		// Opens a roundPop menu box carrying the text, and mirrors the text into drawRoundText
		// when that is assigned.
		GameObject rp	= GameManagers.menu.AddBox( MenuManager.enMenu.roundPop, false );
		rp.GetComponent<RoundPop>().roundValue = pop_text;

		//	基盤の表記
		if( drawRoundText ){
			drawRoundText.text	= pop_text;
		} else {
			Debug.LogWarning("右上のラウンド表記が存在しません。");
		}

		Debug.Log("PopupText - end");
	}

	public void RoundClear(){
		drawRoundText.text	= "-";
	}
}
