/*
 * Resets the Animator's isPop bool to false and requires an Animator component.
 */
using UnityEngine;

public class ReadyImage : MonoBehaviour {
	public void AE_AnimeOff(){
		this.gameObject.GetComponent<Animator> ().SetBool ("isPop", false);
	}
}
