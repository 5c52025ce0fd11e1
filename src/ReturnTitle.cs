using UnityEngine;

/// <summary>
/// Only PushReturn does anything; it fades to the main scene.
/// </summary>
public class ReturnTitle : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PushReturn()
    {
        GameManagers.Scene.SceneChange_fadeout(SceneManager.enSCENE.main);
    }
}
