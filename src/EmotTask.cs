using UnityEngine;

public class EmotTask : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Called from an animation event to remove the emote object when it finishes.
	/// </summary>
	public void AE_DestroyObject(){
		Destroy( this.gameObject );
	}

}
