using UnityEngine;

/// <summary>
/// スクリーンサイズ変更のメニュー起動クラス
/// </summary>
public class ScreenResizeWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opens the resize pop-up from the menu layout through MenuManager.
    /// </summary>
    public void GP_OpenScreenResizeWindow()
    {
        GameManagers.menu.AddBox(MenuManager.enMenu.popupResizeWindow);
    }
}
