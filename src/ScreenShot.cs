using UnityEngine;

//===========================
// スクリーンショットクラス
//
//===========================
public class ScreenShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Works on any platform, unlike the editor-only F12 check in InputManager; both write over
		// the same file name.
		if(  Input.GetKeyDown(KeyCode.F12))
		{
			Debug.Log("スクリーンショットを保存しました");
			Application.CaptureScreenshot("screenshot.png");
		}
	}
}
