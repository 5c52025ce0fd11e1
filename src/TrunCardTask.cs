/*
 * Shows a non-interactive copy of one card inside trunCard.contents. CardFadein replaces whatever
 * is there with the prefab chosen by dir and depth, then clears isFadeout; CardFadeout sets
 * isFadeout on the Animator.
 */
using UnityEngine;

public class TrunCardTask : MonoBehaviour {
	[System.Serializable]
	public struct stPARTS_TRUNCARD{
		public 	GameObject[]		upCards;
		public 	GameObject[]		rightCards;
		public 	GameObject[]		downCards;
		public 	GameObject[]		leftCards;

		public 	GameObject			contents;
	};
	
	public stPARTS_TRUNCARD 		trunCard;
	//	インスペクターから変更するためのもの
	[Range(0, 3)]
	[SerializeField] public int		dir;		//	0..up[自分] 1..[右] 2..[対面] 3..[左]
	[Range(0, 2)]
	[SerializeField] public int		depth;		// 1,2,3順

	/*================================================================================
	 * unity関数
	 ================================================================================*/
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/*================================================================================
	 * その他
	 ================================================================================*/
	private void SetCard(){
		GameObject prefCard	= null;

		// dir 0 to 3 selects the up, right, down or left array, and depth indexes into it, so each
		// array needs at least depth + 1 entries.
		switch(dir){
			case 0:	prefCard	= Instantiate(trunCard.upCards[depth])		as GameObject; 	break;
			case 1: prefCard	= Instantiate(trunCard.rightCards[depth])	as GameObject;	break;
			case 2:	prefCard	= Instantiate(trunCard.downCards[depth])	as GameObject;	break;
			case 3:	prefCard	= Instantiate(trunCard.leftCards[depth])	as GameObject;	break;
			default:
				Debug.LogWarning("SetCard - ★dirの値が例外です。 : " + dir);
				break;
		}
		// Passing false keeps the copy's local layout values instead of preserving its world
		// position under the new parent.
		prefCard.transform.SetParent( trunCard.contents.transform, false );
		prefCard.SetActive(true);

		RectTransform rect	= prefCard.GetComponent<RectTransform>();
		// The anchors inset 10% on each side, so the anchor box spans the middle 80% of contents.
		rect.anchorMin		= new Vector2(0.1f, 0.1f);		//	Anchorの位置だけの変更があった
		rect.anchorMax		= new Vector2(0.9f, 0.9f);

			//	CardAction動作のOFF
			CardAction ca	= prefCard.GetComponent<CardAction>();
			// With CardAction disabled, the event system no longer sends it hover or click events,
			// so the copy cannot be picked.
			if( ca )
				ca.enabled = false;
	}

	private void DelCard(){
		foreach( Transform trans in trunCard.contents.transform ){
			Destroy( trans.gameObject );
		}
	}

	public void CardFadeout(){
		SetAnime( true );
	}
	
	public void CardFadein( int dir_cng, int depth_cng ){
		// Callers pass depth 1 to 3, and it is stored 0-based, so 3 selects index 2.
		depth	= depth_cng - 1;
		dir		= dir_cng;

		DelCard();
		SetCard();

		SetAnime(false);
	}
	

	//　フェードアウトのアニメーションを切り替える
	public void SetAnime( bool flg ){
		Animator anime	= gameObject.GetComponent<Animator>();
		if( anime )
			anime.SetBool("isFadeout",	flg );
	}

	public void GA_Destroy(){
		Destroy( this.gameObject );
	}
}
