/*
 * At Start, turns on the isCloseUp animation only while the saved win total is below
 * underWinCount, and logs instead when no Animator is attached.
 */
using UnityEngine;

//===========================
// チュートリアル管理用
//===========================
public class FirstTimeTutorial : MonoBehaviour {

	// Use this for initialization
    public int underWinCount = 1;

	void Start () {
        // With the default underWinCount of 1, only a player with zero saved wins sees the
        // close-up.
        int winTotal = SaveLoad.Data.playerInfo.winTotal;
        // 勝つまでは演出を行ない、それを越えたら演出を出さない
        if (winTotal < underWinCount)
        {
            Animator anim = this.GetComponent<Animator>();
            if (anim)
            {
                anim.SetBool("isCloseUp", true);
            }
            else
            {
                Debug.Log("アニメーションが見つかりません。");
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
