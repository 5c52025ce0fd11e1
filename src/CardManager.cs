/*
 * Tracks the cards laid out as children of cardPanels. GetTotalCard counts the active ones, and
 * CardCheck reactivates all of them through ResetAllCard once none remain and isReloadCard is set.
 */
using UnityEngine;

public class CardManager : MonoBehaviour {


	private const int	cnsCOLORS 	= 3;

	public Transform[]	cardPanels;

	/*================================================================================
	 * インスペクター変数/値だだもれ変数
	 ================================================================================*/
	public bool isReloadCard;

	private bool beforeChange;

	/*================================================================================
	 * unity関数
	 ================================================================================*/
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}



	/// <summary>
	/// Drives the Animator's isMove bool, so an Animator component must be on this object.
	/// </summary>
	public void ChangeAnime( bool flg ){
		Animator anime	= gameObject.GetComponent<Animator>();
		anime.SetBool("isMove", flg );
	}

	public void CardCheck(){
		if (GetTotalCard() <= 0 && isReloadCard){
			ResetAllCard();
		}
    }

	public void ResetAllCard(){
		foreach(Transform trns in cardPanels){
			// Only direct children of each panel are visited, so nested objects are neither
			// counted nor reset.
			foreach (Transform tran in trns) {
				tran.gameObject.SetActive (true);
			}
		}


		Debug.Log("カードを初期化しました");
	}

	public int GetTotalCard(){
		int _cnt_ = 0;
		foreach(Transform trns in cardPanels){
			foreach (Transform tran in trns) {
				if (tran.gameObject.GetActive()){
					++_cnt_;
				}
			}
		}
		return _cnt_;
	}
}
