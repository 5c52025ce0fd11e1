/*
 * Shows the IME composition string in a separate Text beside an InputField and moves that Text
 * sideways to follow the composition cursor. Start sets a default position once. After that, each
 * frame Update refreshes the shown text while the field is selected, and repositions it whenever
 * nothing is being composed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImeText : MonoBehaviour {
	
	[System.Serializable]
	public struct stIME {
		public InputField baseInput;
		public Text imeText;
		public Vector2 offsetStart;
		public Vector2 offsetText;
		public Text dbgStartTxt;
		public Text dbgNowTxt;
		public string beforeDrawText;
		public Vector2 beforePos;
		/// <summary>
		/// Runtime-only state: the once-only flag and the base position are not saved with the
		/// component.
		/// </summary>
		[System.NonSerialized]
		public bool isDefaultIME;
		[System.NonSerialized]
		public Vector2 defaultPos;
	}
	public stIME ime;
	
	// Use this for initialization
	void Start () {
		ImeDefault();
		Debug.Log( "inputpos: " + ime.baseInput.transform.localPosition );
	}
	
	// Update is called once per frame
	void Update () {
		ImeUpdate();
	}
	
	protected void ImeDefault() {
		// Guard so the default position is computed only once per component.
		if(!ime.isDefaultIME) {
			string wkTxt = ime.baseInput.text;
			ime.baseInput.text = string.Empty;
			ime.defaultPos = Input.compositionCursorPos + ime.offsetText;
			// The stored default is offsetStart plus offsetText, which replaces the cursor-based
			// value from the line above.
			ime.defaultPos = ime.offsetStart + ime.offsetText;
			ime.baseInput.text = wkTxt;
			Debug.LogWarning("workTxt" + wkTxt );
			ime.dbgStartTxt.text = ime.defaultPos.ToString();
			ime.isDefaultIME = true;
			ImeUpdatePos();
		}
	}
	
	protected void ImeUpdate() {
		string str = Input.compositionString;
		// The position is refreshed only while the composition string is empty.
		if( str.Length <= 0) {
			ImeUpdatePos();
		}
		if(ime.beforeDrawText != str) {
			Debug.Log( "文字入力中だよ：" + str );
			Debug.LogWarning("歩sい" + UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject + ";" + ime.baseInput.gameObject);
			// Text is taken only while the InputField is selected. Otherwise beforeDrawText is not
			// updated, so the check runs again next frame.
			if(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == ime.baseInput.gameObject) {
				ime.imeText.text = str;		// 文字表示
				ime.beforeDrawText = str;	// 描画テキスト更新
			}
		}
	}
	
	protected void ImeUpdatePos() {
		// その時のテキスト座標全てを取得し、Offset値としてImeTextへ適応
		Vector2 imePos = new Vector2(0f, 0f);
		// Only x is set and y stays 0. For example, cursor x 120 with default x 40 gives offsetMin
		// (80, 0).
		imePos.x = Input.compositionCursorPos.x - ime.defaultPos.x;
		// エリアに変更がない場合はスルー
		if(ime.beforePos == imePos) {
			return;
		}
		ime.imeText.rectTransform.offsetMin = imePos;
		ime.beforePos = imePos;
		ime.dbgNowTxt.text = imePos.ToString();
		Debug.Log("ImeUpdatePos: " + imePos.ToString() + " bef = " + ime.beforePos.ToString());
	}

	// メニュー非表示→表示時に句ちポジションがずれる為調整
	public void GC_ResizeImePos2() {
		Debug.Log("GC_ResizeImePos");
		ImeUpdatePos();
	}

}
