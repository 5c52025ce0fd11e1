/*
 * Drives one menu box. On start it enables every Button and Slider beneath it and plays the Init
 * animation. On close it either asks the menu manager to remove boxes of its menu type, or fades
 * itself out with its controls disabled. The Animator bools named in strAnimes are switched so
 * that no more than one of them is on. It also saves the slider volumes through the sound manager
 * and plays button sounds from its own AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
	/// <summary>
	/// オプション画面・セーブ確認・ロード確認・ゲームオーバー
	/// </summary>
public class BoxAdmin : MonoBehaviour {

	/// <summary>
	/// Fetched in both Awake and Start. Every animation call checks it first, so a box without an
	/// Animator only logs.
	/// </summary>
	private Animator anime;					//　Animatorの宣言

	/// <summary>
	/// Values index strAnimes, so init must stay 0 and fadeout must stay 1 to line up with "Init"
	/// and "Fadeout"; none selects no entry.
	/// </summary>
	enum enANIME {
		none = -1,
		init,				// 何れからも開始じゃない場合
		fadeout,			// OptionPanelが消えた時・・・・・・MEMO
	}
	
	/// <summary>
	/// Animator bool parameter names in enANIME order. AnimeSwitchAll clears all of them before
	/// setting one.
	/// </summary>
	private string[] strAnimes = new string[] {
		"Init"				// 何れからも開始じゃない場合
	,	"Fadeout"			// OptionPanelが消えた時・・・・・・MEMO
	};
	
	/// <summary>
	/// Last saved slider values; a slider at 0 is stored as -1.
	/// </summary>
	private int intSliderBGM;
	private int intSliderSE;
	private GameAdmin mngAdmin;
    public GameObject objSE_value;
    public GameObject objBGM_value;
	private MenuManager mngMenu;
	/// <summary>
	/// Set by MenuManager.AddBox to the menu type this box was created as. A value other than menu
	/// makes closing go through MenuManager.DeleteBox.
	/// </summary>
	public MenuManager.enMenu menuId;

	// SEの種類
	public enum enCOLUMN : int {
		seSelected,
		seSubmit
	}
	// SE各種
	public AudioClip seSelected;
	public AudioClip seSubmit;
	public AudioClip seChange;
	public AudioClip seCansel;		// キャンセル音

	// 起動時
	void Awake() {
		//Animatorコンポーネントを取得する
		anime = gameObject.GetComponent<Animator>();	
	}
	// Use this for initialization
	void Start () {
		//Animatorコンポーネントを取得する
		anime = gameObject.GetComponent<Animator>();	
		// 配下のボタン・スライダーを操作可能にする
		SwitchInteractable(true, this.transform);
		AnimeChange_init();
		Debug.Log("BOxStart");
	}
	// Update is called once per frame
	void Update () {
	}
	// ゲームマネージャーへのポインタ
	private void GetObjects() {
		// ゲームマネージャー登録
		Transform trGameAdmin = this.transform.Find("/GameAdmin");
		// Paths starting with / search from the scene root. If the object is missing, the field
		// keeps its old value.
		if(trGameAdmin) {
			mngAdmin = trGameAdmin.GetComponent<GameAdmin>();
		}
		// ネットワークマネージャー登録
		trGameAdmin = this.transform.Find("/GameAdmin/NetworkManager");

		// メニューマネージャー登録
		trGameAdmin = this.transform.Find("/GUI/MenuManager");
		if(trGameAdmin) {
			mngMenu = trGameAdmin.GetComponent<MenuManager>();
		}
	}

	/// <summary>
	/// Turns every animation bool off without setting any.
	/// </summary>
	public void AnimeChange_none() {
		// ありえない
		AnimeSwitchAll(enANIME.none);
	}
	// 初期化
	public void AnimeChange_init() {
		AnimeSwitchAll(enANIME.init);
		// EventSystemは操作可能に
		SwitchInteractable(true, this.transform);
	}
	// ボタン押下
	public void AnimeChange_fadeout() {
		// menu is 0, so every other type counts as a temporary box. DeleteBox closes every open
		// box of that type, not just this one.
		if(menuId > 0) {		//一時メニュー等の場合は、削除処理
			GameManagers.menu.DeleteBox(menuId);
		} else {
			// BoxAdmin自身のBoxプレファブ以下のEventSystemを無効化
			EnableEventSystem();
			// This branch only fades the box out and disables its controls; the object itself is
			// not destroyed here.
			AnimeSwitchAll(enANIME.fadeout);
			// UI操作不可にする
			SwitchInteractable(false, this.transform);
		}
	}
	// 指定したアニメを実行する
	private void AnimeSwitchAll(enANIME flgAnime) {
		// 全アニメオフ
		foreach(string wktxt in strAnimes) {
			if(anime) {
				anime.SetBool(wktxt, false);
			} else {
				Debug.Log("アニメ内yと");
			}
		}
		// ステータスによるアニメON
		if(anime) {
			// Only init and fadeout turn a bool on; none leaves all of them off.
			switch(flgAnime) {
				case enANIME.init:
					anime.SetBool(strAnimes[(int)enANIME.init], true);
					break;
				case enANIME.fadeout:
					anime.SetBool(strAnimes[(int)enANIME.fadeout], true);
					break;
				default:	// 何もせず
					break;
			}
		}
	}
	// 配下にあるEventSystemを非表示にする（再度呼び出されない限り、UIは無限に操作不可になっちまう)
	void EnableEventSystem() {
		// FindChild looks only at direct children, so an EventSystem nested deeper is not
		// affected.
		Transform trSys = this.transform.FindChild("EventSystem");
		if(trSys) {
			Debug.Log("Box配下のEventSystemを非表示にする - EnableEventSystem");
			trSys.gameObject.SetActiveRecursively(false);
			Debug.Log("Box配下のEventSystemを非表示にする2 - EnableEventSystem");
		}
	}
	// UI操作可不可の切り替え
	void SwitchInteractable(bool flg, Transform ts_obj) {
		// Walks all descendants depth first, but not ts_obj itself, and sets interactable on each
		// Button and Slider it finds.
		for(int i=0;i<ts_obj.childCount; i++) {
			Transform ts_child = ts_obj.GetChild(i);
			// This test is on the parent, so it holds inside the loop. A child with no children
			// simply returns from the recursive call at once.
			if(ts_obj.childCount > 0) {
				SwitchInteractable(flg, ts_child);
			}
			Button objButton = ts_child.GetComponent<Button>();
			if(objButton) {
				objButton.interactable = flg;
			}
			Slider objSlider = ts_child.GetComponent<Slider>();
			if(objSlider) {
				objSlider.interactable = flg;
			}
		}
	}

	/// <summary>
	/// Uses the same depth-first walk as SwitchInteractable to set every descendant AudioSource's
	/// volume to 0.1. Each child is logged whether or not it has one.
	/// </summary>
	private void BaseChildlen(Transform ts) {
		for(int i=0;i<ts.childCount; i++) {
			Transform ts_child = ts.GetChild(i);
			if(ts.childCount > 0) {
				BaseChildlen(ts_child);
			}
			AudioSource objAudio = ts_child.GetComponent<AudioSource>();
			if(objAudio) {
				Debug.Log("■ Audio:" + ts_child.name);
				objAudio.volume = 0.1f;
            } else {
				Debug.Log("Not Audio:" + ts_child.name);
			}
		}
	}

	public void SliderChange() {
	}

	// Optionの保存処理
	public void OptionSave() {
		// This local GameAdmin hides the mngAdmin field, which stays as GetObjects left it.
		GameAdmin mngAdmin = this.transform.Find("/GameAdmin").GetComponent<GameAdmin>();
		// Logs the values from the previous save, before they are replaced below.
		Debug.Log("intSliderSE: " + intSliderSE + " / intSliderBGM:" + intSliderBGM);
		if(objSE_value && objBGM_value && mngAdmin) {
			// Slider values are truncated toward zero; for example, 4.7 becomes 4.
			int SE = (int)objSE_value.GetComponent<Slider>().value;
			int BGM = (int)objBGM_value.GetComponent<Slider>().value;
			// Slider value 0 becomes -1; the values are kept in intSliderSE and intSliderBGM.
			if(SE == 0) SE = -1;
			if(BGM == 0) BGM = -1;
			intSliderSE = SE;
			intSliderBGM = BGM;
		}
		// SoundUpdate is called even when a slider or GameAdmin was missing and the stored values
		// were not updated.
		Transform soundObj = this.gameObject.transform.Find("/GameAdmin/SoundManager");
		if(soundObj) {
			soundObj.GetComponent<SoundManager>().SoundUpdate();
		} else {
			Debug.Log("SoundManager無いよ");
		}
	}

	public void Box_Destroy() {
		Debug.Log("Box_Destroy");
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Picks a clip for this object's AudioSource and plays it. Only seSelected and seSubmit are
	/// chosen here, and with no AudioSource no sound plays.
	/// </summary>
	public void SE_Play(enCOLUMN se) {
		AudioSource sound = this.gameObject.GetComponent<AudioSource>();
		if(sound) {
			switch(se) {
				case enCOLUMN.seSelected:
					sound.clip = this.seSelected;
					break;
				case enCOLUMN.seSubmit:
					sound.clip = this.seSubmit;
					break;
			}
			sound.Play();
		}
	}
}
