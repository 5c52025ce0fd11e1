/*
 * Holds one card Transform as a child of this object and returns the replaced card to beforeParent
 * on each swap.
 */
using UnityEngine;

public class ActiveCard : MonoBehaviour {
	/*================================================================================
	 * インスペクター変数/値だだもれ変数
	 ================================================================================*/

	public Transform activeCard;
	public Transform beforeParent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeActiveCard( Transform trans ){
		if (activeCard) {
			activeCard.SetParent(beforeParent);
		}

		// beforeParent is never updated here, so every replaced card goes back to the same parent.
		activeCard = trans;
		activeCard.SetParent( this.transform );
	}

}
