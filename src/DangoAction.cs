/*
 * Puts the sprite given at spawn time onto the Image of the object's first child when the object
 * starts. It then serves callers and animation events: clearing the jump flag, destroying the
 * object, and swapping the sprite on a separate escape object. dangoSprite is read only once, in
 * Start, so a value set after Start never reaches the Image.
 */
using UnityEngine;
using System.Collections.Generic; // List<>
using UnityEngine.UI; // ImageChange

public class DangoAction : MonoBehaviour
{
    // 団子の種類別にスプライトを適用する。(団子の生成時に書き換わるよ)
    Sprite dangoSprite_value; // Property
    public Sprite dangoSprite // Property
    {
        set {
            dangoSprite_value = value;
        }
        get {
            return dangoSprite_value;
        }
    }

    public Transform dangoImage;         // dangoAnimeが格納されている団子Transform

    public Transform escapeDangoTrans;
    public enum enESCAPE_SPRITE {
        none = ~0, // -1　全ビット反転(110って訳じゃない。111って感じ)
        pink  = 0, // 0
        white = 1, // 1
        green = 2, // 2
        colors = 3, // 3
    };

    public Sprite[] escapeSprite;       // pink = 0, white = 1, green = 2, colors = 3　enESCAPE_SPRITEの値で参照する

    void Start () {
        if(dangoSprite_value == null) {
            Debug.LogWarning("団子に適用すべきSprite が存在しません。生成時にSpriteを格納しているか確認して下さい。");
        }

        // Only child index 0 is checked, so an Image on any other child is ignored.
        Transform _anime = this.transform.GetChild(0);
        if(_anime) {
            Image _image = _anime.GetComponent<Image>();
            if(_image) {
                _image.sprite = dangoSprite_value;
            }else {
                Debug.LogWarning("団子のImageが存在しません。Child(0)に存在する事を確認するか、Scriptを作り直して下さい。");
            }
        }else {
            Debug.LogWarning("団子のTransが存在しません。Child(0)に存在する事を確認するか、Scriptを作り直して下さい。");
        }
    }

    /** DangoAnimationオブジェクトのジャンプ停止
     *  Animatorの isJump を false にし、ジャンプを停止する
     */
    public void StopAnime() {
        Animator _animator = this.transform.GetComponent<Animator>();
        if(_animator) {
            _animator.SetBool("isJump", false);
        } else {
            Debug.LogWarning("anime無いよ");
        }
    }

    //////////////////////////////////////////////
    // 以下　AnimationClipのイベントから呼び出される関数
    //////////////////////////////////////////////
    
    /// <summary>
    /// DangoAnimationからDangoIconを削除
    /// </summary>
    public void AE_DeleteObject() {
        Destroy (this.gameObject);
    }

    /// <summary>
    /// 団子逃げてく。色団子は空の団子に変化させる 
    /// DangoPrefabのescapeDangoTrans にアタッチ
    /// </summary>
    public void EscapeUpdate(enESCAPE_SPRITE escape_sprite) {
        if(escapeDangoTrans) {
            // The enum's integer value picks the array slot, so escapeSprite needs pink, white,
            // green and colors at indices 0 to 3, in that order.
            escapeDangoTrans.GetComponent<Image>().sprite = escapeSprite[(int)escape_sprite];

            if(escape_sprite == enESCAPE_SPRITE.colors) {
                RectTransform _rectTrans = escapeDangoTrans.GetComponent<RectTransform>();
                Debug.LogWarning("escapeDangoTrans.name = " + escapeDangoTrans.name);
               // Only colors changes the rect. Against its anchors, both side edges move 12 to the
               // right, the bottom stays and the top rises by 24. A later call with another value
               // does not restore these offsets.
               _rectTrans.offsetMin = new Vector2(12, 0);
               _rectTrans.offsetMax = new Vector2(12, 24);
            }
        }else {
            Debug.LogWarning("EscapeUpdate - 逃げるようのオブジェクトが未定義です。 : ");
        }
    }


}
