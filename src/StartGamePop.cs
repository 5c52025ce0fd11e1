using UnityEngine;
using UnityEngine.UI;

public class StartGamePop : MonoBehaviour {

    public AudioClip SeInit;

	// Use this for initialization
	void Start () {
        PlaySe();
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Empty, so SeInit is never played.
    /// </summary>
    void PlaySe()
    {
    }
}
