/*
 * Handles one selectable card during the select-card phase. Hovering raises it above its siblings,
 * plays a sound and brightens its outline. Clicking records the pick, but in a Photon room the
 * click is ignored once the local player is ready. Otherwise it updates save statistics and
 * broadcasts the ready state, then stores the choice through playerListMng. Finally it hides the
 * card and lets cardMng refill the hand when none are left. cardInfo identifies the card by its
 * direction and depth.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardAction : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler{

	/*================================================================================
	 * インスペクター変数/値だだもれ変数
	 ================================================================================*/

	[System.Serializable]
	public struct stCARD_INFO{
		public PlayerListManager.enDIR	dir;
		public int 						depth;
	};
	public stCARD_INFO	cardInfo;

	/*================================================================================
	 * その他/Unity以外のスクリプト
	 ================================================================================*/
	public PlayerListManager	playerListMng;
	public BoardManager			boardMng;
	public CardManager			cardMng;

	public 	AudioClip	seEnterCard;
	public	AudioClip	seSelectCard;

	/*================================================================================
	 * unity関数
	 ================================================================================*/

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/**
	 * マウスポインタが入ったタイミングで呼ばれるメソッド
	 */
	public void OnPointerEnter(PointerEventData eventData){
        //　選択可能状態ではないのなら、抜ける
        if (GameManagers.Mode.GameMode != ModeManager.enGAME_MODE.selectCard){
            return;
        }

		/////////////////////////////
		//	手前に表示
		/////////////////////////////
		transform.SetAsLastSibling();	//	兄弟の最後（手前）へ


		/////////////////////////////
		//	SE再生
		/////////////////////////////
		GameManagers.Sound.PlayAudio_ready(seEnterCard);


		/////////////////////////////
		//	カーソルを重ねている状態に変更
		/////////////////////////////
		ChangeOutLine(true);
	}

	/**
	 * テキストがマウスポインタの上を通過していないときに呼び出される
	 */
	public void OnPointerExit(PointerEventData eventData){
		ChangeOutLine(false);
	}

	/**
	 * テキストクリックしたときに呼ばれるメソッド
	 */
	public void OnPointerClick(PointerEventData eventData){
		Debug.Log("OnPointerClick - begin");
		Debug.LogWarning("ready状態= " + playerListMng.GetMyPlayerInfo ().isReady);
        if (GameManagers.Mode.GameMode != ModeManager.enGAME_MODE.selectCard)  {  return; }
        // In a room, a player who is already ready has made this round's pick, so further clicks
        // are dropped.
        if (GameManagers.BoardPhotonMng.IsRoomConnect()){
				if( playerListMng.GetMyPlayerInfo ().isReady ) {
					Debug.Log ("OnPointerClick - 準備中なので処理終了");
					return;
				}
		}

		int rank	= 0;
		Debug.Log("選択したカード：" + cardInfo.dir + "," + cardInfo.depth);

	//	オフライン動作時
		int playerId	= 0;		//	÷動作用（ユニークIDが０では何かしらの不具合があるため）


	//	オンライン動作時
		if( PhotonNetwork.connectionStateDetailed == PeerState.Joined ){
			// Offline the id stays 0; once joined, the Photon player ID identifies whose pick this
			// is.
			playerId	= PhotonNetwork.player.ID;
		}

		if( PhotonNetwork.connectionStateDetailed == PeerState.Joined ){
			//	オンライン動作時のファーストプレイヤー
			if( PhotonNetwork.isMasterClient ){
				// Only the master client sets the CPU players' cards, and it broadcasts their
				// status except in practice mode.
				playerListMng.SetCpuCard(true);

				if( ! boardMng.isPractice ){
					playerListMng.SendCpuStatus();
				}
			}


			/*============================
			 * セーブデータの情報を更新
			============================*/
			if( ! boardMng.isPractice ){
				// Depths 1 to 3 each have their own counter, and any other depth still counts
				// toward selectedHandTotal. For example, a depth-2 pick increments
				// selectedHandTwoTotal and selectedHandTotal and adds timeChanged to
				// selectedTimeTotal.
				switch(cardInfo.depth) {
					case 1:	++SaveLoad.Data.playerInfo.selectedHandOneTotal;	break;
					case 2:	++SaveLoad.Data.playerInfo.selectedHandTwoTotal;	break;
					case 3:	++SaveLoad.Data.playerInfo.selectedHandThreeTotal;	break;
				}
				++SaveLoad.Data.playerInfo.selectedHandTotal;
				SaveLoad.Data.playerInfo.selectedTimeTotal	+= GameManagers.Mode.timeChanged;
			}

	        //////////////////////
	        //  フォトン通信で状態の送信
	        //////////////////////
	        GameManagers.BoardPhotonMng.SendReady(playerId, (int)cardInfo.dir, cardInfo.depth);
		}



        //////////////////////
        //  outlineを消す - カーソルが外れます
        //////////////////////
        ChangeOutLine(false);



//		服を選択した瞬間に、そのプレイヤー格納値へ格納しる

		GameManagers.CardMng.ChangeAnime(false);
		//まずは自分用セクション
		playerListMng.SelectedMyCard(playerId, cardInfo.dir, cardInfo.depth);
		// The card must be inactive before CardCheck runs, because GetTotalCard counts only active
		// cards. Picking the last one brings the count to 0 and, if reloading is on, reactivates
		// the whole hand, this card included.
		this.gameObject.SetActive(false);

		cardMng.CardCheck();

		GameManagers.Sound.PlayAudio_ready(seSelectCard);

		Debug.LogWarning("全plの状態表示 begin");
		rank	= 0;
		// Debug dump of every player's stored dir and depth, indexed by rank.
		foreach(PlayerListManager.stPLAYER_INFO info in playerListMng.playerList_mst ){
			Debug.LogWarning("mst[ " +rank+ " ] dir = " + info.dir + ", depth = " + info.depth);
			++rank;
		}
		Debug.LogWarning("全plの状態表示 end");
	}

	/*================================================================================
	 * カードのふちを光らせるOutline変更
	 ================================================================================*/
	private void ChangeOutLine( bool is_Enter ){
		// Hover gives a yellow outline at distance 4,4, and leaving restores black at 2,2. Without
		// an Outline component nothing changes.
		if (is_Enter) {
			Outline thisOut	= gameObject.GetComponent<Outline>();
			if( thisOut ){
				thisOut.effectColor		= Color.yellow;
				thisOut.effectDistance	= new Vector2(4,4);
			}
		} else {
			Outline thisOut	= gameObject.GetComponent<Outline>();
			if( thisOut ){
				thisOut.effectColor		= Color.black;
				thisOut.effectDistance	= new Vector2(2,2);
			}
		}
	}
}
