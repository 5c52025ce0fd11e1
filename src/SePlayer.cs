using UnityEngine;

public class SePlayer : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Removes the one-shot player once its clip ends, or on the first frame if nothing is
		// playing.
		if (!audio.isPlaying) {
			Destroy (gameObject);
		}
	}
}
