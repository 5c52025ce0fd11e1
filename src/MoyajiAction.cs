/*
 * Drives a canvas character through an Animator whose bool parameters carry the exact names of the
 * enANIME members. Start fills the info struct with this object's transform and Animator, applies
 * the stored size and scale, and fixes the speed at 0.4. AnimeChange is the single switch: it
 * clears every enum-named bool and then sets the one named by nextAnime, so callers write
 * nextAnime first. MoveTo plays isRight at once and queues isWait for when the tween ends, while
 * AE_ShiftWait switches to isWait from an animation event.
 */
using UnityEngine;
using System;

public class MoyajiAction : MonoBehaviour
{
    [System.Serializable]
    public struct stMOYAJI_INFO
    {
        Vector3 moveTarget;
        public Vector3 MoveTarget {
            get {
                return moveTarget;
            }
            set {
                SetAnime(enANIME.isLeft);
            }
        }

        /// <summary>
        /// 移動速度
        /// 変動値で取るので、ゲットセットしません。
        /// code - stMOYAJI_INFO.moveSpeed
        /// </summary>
        public float moveSpeed;
        /// <summary>
        /// アニメーション
        /// </summary>
        public Animator animator;
        /// <summary>
        /// 次のアニメーション状態
        /// "isLeft"があったら左行くぅーっていうアニメ開始
        /// Invoke後に状態変更させたいので"isLeft"と"isWait"の２つが必要
        /// </summary>
        public enum enANIME {
            /// <summary>
            /// Names matter here, not numbers: AnimeChange passes each member's ToString to the
            /// Animator, so a renamed member needs a parameter with the same name.
            /// </summary>
            isWait = 0,   
            isLeft = 1,
            isRight = 2,
            isHappy = 3,
            isDamage = 4,
            isJump = 5,
            isFadeout = 6,
            isEat = 7,
        };
        public enANIME nextAnime;
        /// <summary>
        /// 自身のTransform
        /// </summary>
        public Transform trans;
        /// <summary>
        /// スプライトのサイズ
        /// 動的に生成したので、RectTransformの値を格納しておく。
        /// 格納してある値をRectTransformに設定する(gameObject生成直後とか
        /// </summary>
        public Vector2 spriteSize;

        public Vector3 defaultScale;

        public void SetAnime(enANIME anime_type) {
            this.animator.SetBool("isLeft", true);
        }
    }

    public stMOYAJI_INFO moayjiInfo;
    public bool isDefaultAnime_eatLoop;


    // Use this for initialization
    void Start () {
        // animator is only filled here, so AnimeChange and the calls that use it need Start to
        // have run first.
        moayjiInfo.trans = this.transform;
        moayjiInfo.animator = this.transform.GetComponent<Animator>();

        RectTransform _rect = this.transform.GetComponent<RectTransform>();
        { // _rect.offsetMaxに、スプライトのサイズを設定する
            // With the anchors together and offsetMin at zero, a spriteSize of (64, 48) gives a
            // rect 64 wide and 48 tall.
            _rect.offsetMax = moayjiInfo.spriteSize;
        }

        this.transform.localScale = moayjiInfo.defaultScale;

        // Overwrites any inspector value. MoveTo hands it to iTween as the tween time in seconds
        // and also uses it as the delay before isWait.
        moayjiInfo.moveSpeed = 0.4f;

        if (isDefaultAnime_eatLoop) {
            Animator _animator = gameObject.GetComponent<Animator>();
            if(_animator) {
                // This flag is not an enANIME name, so AnimeChange never clears it.
                _animator.SetBool("_isEatLoop", true);
            }
        }
    }

    /// Update is called once per frame
    void Update () {
    }

    public void SetAnimeAndChange(stMOYAJI_INFO.enANIME anime_type) {
        this.moayjiInfo.nextAnime = anime_type;
        this.AnimeChange();
    }

    public void MoveTo(Vector3 move_pos) {
        float speed = this.moayjiInfo.moveSpeed;

        iTween.MoveTo(gameObject, move_pos, speed);

        this.moayjiInfo.nextAnime = stMOYAJI_INFO.enANIME.isRight;
        this.AnimeChange();
        
        this.moayjiInfo.nextAnime = stMOYAJI_INFO.enANIME.isWait;
        // The queued call reads nextAnime only when it fires, so if nextAnime changes before then,
        // that value is applied instead of isWait.
        Invoke("AnimeChange", speed);
    }

    void AnimeChange() {
        var _anime_types = Enum.GetValues(typeof(stMOYAJI_INFO.enANIME));

        for(int i = 0; i < _anime_types.Length; i++) {
            var _type = _anime_types.GetValue(i);

            this.moayjiInfo.animator.SetBool(_type.ToString(), false);
        }

        // This must come after the clearing loop, because the loop would otherwise reset this flag
        // as well.
        this.moayjiInfo.animator.SetBool(this.moayjiInfo.nextAnime.ToString(), true);
        Debug.Log("AnimeChange");
    }

    //////////////////////////////////////////////
    // 以下　AnimationClipのイベントから呼び出される関数
    //////////////////////////////////////////////
    
    public void AE_DeleteObject() {
        // AnimationListによるDestroyObject
        Destroy(this.gameObject);
    }

    // もやじが 移動サインから 通常状態に戻る
    public void AE_ShiftWait() {
        Debug.Log("AE_ShiftWait");
        this.moayjiInfo.nextAnime = stMOYAJI_INFO.enANIME.isWait;
        AnimeChange();
    }
}
