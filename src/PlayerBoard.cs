/*
 * Shows one player's panel in a list: name, icon, four dango counts with count-change animations,
 * the game mode text, ready and CPU marks, a face, and a 4 by 3 grid of hand cards. Start seeds
 * the panel from playerTask. When joined to a Photon room, the counts keep their cached values
 * until DangoUpdate pushes new ones. DangoUpdate sends each count through the stDANGOS setter,
 * which animates the change and writes the text. The card grid records which cards are still held:
 * UseCard clears one, refills all twelve once none remain, and SetHandCards shows per-direction
 * totals.
 */
using UnityEngine;
using UI = UnityEngine.UI;                  // Text
using System.Collections.Generic;           // List<>
using UnityEngine.EventSystems;             // イベントシステム

/// <summary>
/// This is Script for Players / PlayerListManager
/// 
/// ボードが内部で管理するのは最大所持数
/// それ以内はガチャ君側で管理する (2019.07.05 修正)
/// </summary>
public class PlayerBoard
: MonoBehaviour,
  IPointerEnterHandler,
  IPointerExitHandler 
{
    [System.Serializable]
    public struct stGUIS
    {
        public UI.Image playerIcon;  // プレイヤーのアイコンImage
        [System.Serializable]
        public struct stDANGOS
        {
            /// <summary>
            /// This is the last value given to CountDango; the getter returns it and the setter
            /// compares against it.
            /// </summary>
            int countBefore; // 団子の前フレームのキャッシュ
            /// <summary>
            /// A rise such as 2 to 3 sets isUpCount and a fall sets isDownCount; an equal value
            /// skips the animation but still rewrites the text. With no dangoTrans the setter
            /// returns before caching, so the new count is lost.
            /// </summary>
            public int CountDango {
                set {
                    if(dangoTrans == null) {
                        Debug.LogWarning("★stDANGOS_dangoTrans - dangoTransが存在しません。処理を中断します。");
                        return;
                    }else {
                        if(countBefore != value) {
                            Animator _animator = dangoTrans.GetComponent<Animator>();
                            if(_animator) {
                                if(countBefore < value) {
                                    _animator.SetBool("isUpCount", true);
                                }else {
                                    _animator.SetBool("isDownCount", true);
                                }
                            }
                        }
                    }

                    if(txtValue) {
                        txtValue.text = value.ToString();
                    }

                    countBefore = value;
                }
                get {
                    return countBefore;
                }
            }

            /// <summary>
            /// 団子のAnimatorにアクセスしてアニメ操作をする。
            /// PlayerBoard.dangoTrans = 「Animator付き団子Trans」を格納する
            /// </summary>
            public Transform dangoTrans; // パネルの団子Animator

            /// <summary>
            /// 団子の所持数値
            /// </summary>
            public UI.Text txtValue;
        }
        /// <summary>
        /// These are struct values, so a count must be set through the field itself, as Start does.
        /// Setting it on a local copy updates only that copy's cache.
        /// </summary>
        public stDANGOS pink;
        public stDANGOS white;
        public stDANGOS green;
        public stDANGOS colors;

        /// <summary>
        /// レディマーク
        /// </summary>
        public GameObject readyImg; // パネルのレディマーク
        public GameObject cpuImg; // パネルのCPUマーク

        /// <summary>
        /// テキスト
        /// </summary>
        public UI.Text playerName; // playerIdx

        public UI.Text pinkValue;  // pinkValueの対象テキスト
        public UI.Text whiteValue; // whiteValueの対象テキスト
        public UI.Text greenValue; // greenValueの対象テキスト
        public UI.Text colorsValue; // colorsValueの対象テキスト

        public UI.Text modeValue; // modeValueの対象テキスト
        public UI.Image faceImg; // 対象のImage
        public Sprite faceUpperSprite; // 満足してるときの顔画像
        public Sprite faceUnderSprite;

        public stCARD_INFO cardsInfo;

        public void dangosReset() {
            Debug.LogWarning("初期化しましたよ");

            // Assigning the cached value to itself reruns the setter. Because the value is equal,
            // no animation starts and only the text is refreshed.
            pink.CountDango = pink.CountDango;
            white.CountDango = white.CountDango;
            green.CountDango = green.CountDango;
            colors.CountDango = colors.CountDango;
        }
        /// <summary>
        /// カードを使ったら、カードの所持数を減らす。
        /// </summary>
        /// <param name="dir">Direction 何回反転からか</param>
        /// <param name="depth">Depth    進む数</param>
        public void UseCard(int dir, int depth) {
            Debug.Log("UseCard / dir = " + dir + " / depth = " + depth);
            // dir is 0-based but depth is 1-based, so UseCard(2, 3) clears cards[2, 2]. cards must
            // first be allocated by Reset, which Start calls.
            cardsInfo.cards[dir, depth - 1] = false;

            // The scan covers all twelve slots; break leaves only the inner loop, which does not
            // change the result. When no card is left, Reset makes all twelve available again.
            bool _allReset = true;
            for(int i = 0; i < 4; ++i) {
                for(int j = 0; j < 3; ++j) {
                    if(cardsInfo.cards[i, j]) {
                        _allReset = false;
                        break;
                    }
                } 
            }
            if(_allReset) {
                cardsInfo.Reset();
            }
        }
        public void SetHandCards() {
            for(int dir = 0; dir < 4; ++dir) {
                int count = 0;
                for(int depth = 0; depth < 3; ++depth) {
                    // A direction holding [true, false, true] shows "2", and cardsValue needs four
                    // texts.
                    if(cardsInfo.cards[dir, depth]) {
                        count++;
                    }
                }
                cardsInfo.cardsValue[dir].text = count.ToString();
            }
        }

        /// <summary>
        /// 団子の数が２未満は 悲しい顔 
        /// 団子の数が３以上は 嬉しい顔 
        /// </summary>
        public void FaceUpdate() {
            Animator _animator = faceImg.gameObject.GetComponent<Animator>();
            if(_animator == null) {
                return;
            }

            // Judged by the colors count alone: 1 or less fades in the under sprite, 3 or more
            // fades in the upper sprite, and exactly 2 fades out and keeps the previous sprite.
            if(colors.CountDango <= 1) {
                faceImg.sprite = faceUnderSprite;

                _animator.SetBool("isFadeIn", true);
                _animator.SetBool("isFadeOut", false);
            }else if(colors.CountDango >= 3) {
                faceImg.sprite = faceUpperSprite;

                _animator.SetBool("isFadeIn", true);
                _animator.SetBool("isFadeOut", false);
            }else {            
                _animator.SetBool("isFadeIn", false);
                _animator.SetBool("isFadeOut", true);
            }
        }

        /// <summary>
        /// 手札カードの情報
        /// </summary>
        [System.Serializable]
        public struct stCARD_INFO
        {
            public GameObject cardInfoPanel;

            /// <summary>
            /// 方向ごとの手札枚数を表示するテキスト
            /// </summary>
            public UI.Text[] cardsValue;

            /// <summary>
            /// カードの枚数を所持数分フラグを立てる
            /// </summary>
            public bool[,] cards;

            /// <summary>
            /// パネルをデフォルトでアクティブにする場合　true
            /// </summary>
            public bool isDefaultActive;
            /// <summary>
            /// カードを全て所持している状態に戻す。
            /// </summary>
            public void Reset() {
                // A new array replaces the old one, so the previous card state is discarded.
                cards = new bool[4, 3];

                for(int dir = 0; dir < 4; ++dir) {
                    for(int depth = 0; depth < 3; ++depth) {
                        cards[dir, depth] = true;
                    }
                }
            }
        }

        public enum enFACE { // Anime のパラメーターと連動
            none, // none
            upper, // 幸せ
            under, // 阿修羅
        }
    };

    // 表示物
    public stGUIS panelInfo;

    /// <summary>
    /// Start reads id, name and entrant from this, and GP_DeleteThisPlayerPanel passes its id.
    /// </summary>
    public PlayerListManager.stPLAYER_INFO playerTask;

    // Use this for initialization
    void Start () {
        // Same self-assignment refresh as dangosReset: the text is written from the cached counts
        // without animation.
        panelInfo.pink.CountDango = panelInfo.pink.CountDango;
        panelInfo.white.CountDango = panelInfo.white.CountDango;
        panelInfo.green.CountDango = panelInfo.green.CountDango;
        panelInfo.colors.CountDango = panelInfo.colors.CountDango;

        // クリエイターから貰った初期化情報
        Debug.Log("playerTask - Start" + playerTask);
        Debug.Log(playerTask.id + ": " + playerTask.name);
        Debug.Log("アイコン画像：" + panelInfo.playerIcon.sprite);

       // プレイヤーの名前・ＩＤの反映
         panelInfo.playerName.text = (playerTask.id + 1) + ":" + playerTask.name;

        // Counts are copied from playerTask only when outside a joined room.
        if(PhotonNetwork.connectionStateDetailed != PeerState.Joined) {
            this.DangoUpdate(playerTask);
        }

        // レディマークを初期化
        SetReady(false);

        // なぜか "CPUマーク" から入る奴がいる。
        if(playerTask.entrant == PlayerListManager.enENTRANT.cpu) {
            SetCpu(true);
        }else{
            SetCpu(false);
        }

        // カードパネルアクティブ度の設定
        panelInfo.cardsInfo.cardInfoPanel.SetActive(panelInfo.cardsInfo.isDefaultActive);
        // Reset runs after the panel's visibility is set, and it is what allocates cards for
        // UseCard and SetHandCards.
        panelInfo.cardsInfo.Reset();
    }
    
    // Update is called once per frame
    void Update () {
    }
    public void OnPointerEnter(PointerEventData eventData) {
    }
    public void OnPointerExit(PointerEventData eventData) {
    }
    //////////////////////////////////////////////
    // 以下　AnimationClipのイベントから呼び出される関数
    //////////////////////////////////////////////
    public void AE_DeleteObject() {
        // AnimationListによるDestroyObject
        Destroy(this.gameObject);
    }

    /// <summary>
    /// フェードのアニメーション終了時にフラグを戻す
    /// </summary>
    public void AE_EndAnimation() {
        Animator _animator = gameObject.GetComponent<Animator>();
        if(_animator) {
            // This acts on this object's own Animator, not on the face image's, where FaceUpdate
            // sets the same flags.
            _animator.SetBool("isFadeOut", false);
            _animator.SetBool("isFadeIn", false);
        }
    }

    /// <summary>
    /// このオブジェクトを削除する プレイヤーリストから
    /// </summary>
    public void GP_DeleteThisPlayerPanel() {
        GameManagers.PlayerList.DeletePlayerPanel(playerTask.id, false);
    }

    /// <summary>
    /// PlayerPanel_Nのレディマークのアクティブ状態を設定する
    /// </summary>
    public void SetReady(bool isReady) {
         // Returns early without a name label, so the ready mark is left as it was.
         if(this.panelInfo.playerName == null) {
             Debug.LogWarning("★SetReady - playerNameが存在しません。処理を中断します。");
             return;
         }

        Debug.Log("SetReady - Begin / Name =" + panelInfo.playerName.text + " => " + isReady);

        if(panelInfo.readyImg) {
            panelInfo.readyImg.SetActive(isReady);
        }else{
            Debug.LogWarning(" panelInfo.readyImg が存在しません。");
        }
    }

    /// <summary>
    /// "CPUマーク" を設定する。
    /// </summary>
    /// <param name="isCPU">Is CP.</param>
    public void SetCpu(bool isCPU) {
        Debug.LogWarning("SetCpu - begin / " + isCPU + " / " + this.panelInfo.playerName);

        if(panelInfo.cpuImg) {
            panelInfo.cpuImg.SetActive(isCPU);
        }else{
            Debug.LogWarning("★panelInfo.cpuImg が存在しません。");
        }
    }

    /// <summary>
    /// 団子増減時のTxt反映 
    /// </summary>
    public void DangoUpdate(PlayerListManager.stPLAYER_INFO player_info) {

        panelInfo.pink.CountDango = player_info.pinkCount;
        panelInfo.white.CountDango = player_info.whiteCount;
        panelInfo.green.CountDango = player_info.greenCount;
        panelInfo.colors.CountDango = player_info.colorsCount;

        string _modeStr = string.Empty;
        // movePopup and moveAction share one label. A value without a case shows the enum name, or
        // its number if it is not a defined member.
        switch((ModeManager.enGAME_MODE)player_info.modeReceive) {
            case ModeManager.enGAME_MODE.readyStay:
                _modeStr = "待機中"; break;
            case ModeManager.enGAME_MODE.gameStart:
                _modeStr = "ゲーム開始"; break;
            case ModeManager.enGAME_MODE.roundStart:
                _modeStr = "ラウンド"; break;
            case ModeManager.enGAME_MODE.shufflePlayer:
                _modeStr = "シャッフル"; break;
            case ModeManager.enGAME_MODE.selectCard:
                _modeStr = "選択中"; break;
            case ModeManager.enGAME_MODE.movePopup:
                _modeStr = "移動中"; break;
            case ModeManager.enGAME_MODE.moveAction:
                _modeStr = "移動中"; break;
            case ModeManager.enGAME_MODE.gameResult: // 団子が足りずRESULTに来ちゃう…(自分以外の)
                _modeStr = "リザルト"; break;
            default:
                _modeStr = ((ModeManager.enGAME_MODE)player_info.modeReceive).ToString();
                break;
        }

        // The counts above are already applied when this returns, but the mode text and the pinch
        // animation are skipped.
        if(panelInfo.modeValue == null) {
            Debug.LogWarning("★DangoUpdate - modeValueが存在しません。処理を中断します。 ※シャッフル中に誰かが退室したなど");
            return;
        }else{
            panelInfo.modeValue.text = _modeStr;  
        }

        // 団子の数でアニメーションが切り替わる
        Animator _pinchAnime = panelInfo.colors.dangoTrans.GetComponent<Animator>();
        if(_pinchAnime) {
            // 1 or less sets pinch, 3 or more sets reach, each clearing the other; 2 clears both.
            if(panelInfo.colors.CountDango <= 1) {
                _pinchAnime.SetBool("isPinch", true);
                _pinchAnime.SetBool("isReach", false);
            }else if(panelInfo.colors.CountDango >= 3) {
                _pinchAnime.SetBool("isReach", true);
                _pinchAnime.SetBool("isPinch", false);
            }else {
                _pinchAnime.SetBool("isPinch", false);
                _pinchAnime.SetBool("isReach", false);
            }
        }
        Debug.LogWarning("this.panelInfo.modeValue.text => " + panelInfo.modeValue.text);
    }

    public void IconUpdate(Sprite icon_sprite) {
        UI.Image _temp = panelInfo.playerIcon;
        // The previous sprite is kept only for the log, and a null sprite logs as an empty name.
        Sprite _temp_spr = panelInfo.playerIcon.sprite;
        panelInfo.playerIcon.sprite = icon_sprite;
        Debug.Log("IconUpdate> / 名前：" + panelInfo.playerName.text + "/ 変更前画像：" + (_temp_spr ? _temp_spr.name : "") + "/ 変更後画像：" + (icon_sprite ? icon_sprite.name : ""));
    }
}
