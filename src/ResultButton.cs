using UnityEngine;
using UnityEngine.UI;

public class ResultButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Ons the result ok.
	/// </summary>
	public void GP_ResultOk()
    {
		// Closes the result box and returns the mode to the ready wait.
		GameManagers.menu.DeleteBox(MenuManager.enMenu.resultGame);
		GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.readyStay;
	}
}
