/*
 * Clears isUpCount and isDownCount on the attached Animator, if any.
 */
using UnityEngine;

public class PlPanelDabgis : MonoBehaviour {
	public void AE_StopAnime(){
		Animator anime = this.GetComponent<Animator> ();
		if (anime) {
			anime.SetBool("isUpCount", false);
			anime.SetBool("isDownCount", false);
		}
	}
}
