/*
 * Handles taps on the title screen. On the Windows web player, a click goes straight to the lobby
 * scene. On other platforms, the first click blocks further clicks, instantiates the version-check
 * panel prefab and sends an access record through SendLog. The two GP_ methods serve the buttons
 * for the lobby and for quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TitleMain : GridAdmin , IPointerClickHandler {

	public GridAdmin.stGRID_PARTS verCheckParts;		// バージョンチェック用のpanelを記録しておく
	public GridAdmin.stGRID_PARTS maintenanceParts;		// 稼働状況チェック用のpanelを記録しておく
	public AudioClip clickSe;
	bool isCheckVersion; //バージョンチェックをする時はタッチを無効化
	// Use this for initialization
	void Awake(){

	}

	void Start () {
		isCheckVersion = false; 

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Raises the pointer click event.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{
		//バージョンチェックをする時は二度押し出来ないようにする。
		if (isCheckVersion) { 
			return;
		}
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            GameManagers.Scene.SceneChange_fadeout(SceneManager.enSCENE.lobbyBoardGame);
            return;
        }
        // The flag is set before the prefab is created and is reset only by Start, so later clicks
        // return early.
        isCheckVersion = true; //バージョンチェック中はタッチを無効化
		if( verCheckParts.prefab ) //バージョン情報を保持しているpanel
		{
			// バージョンチェック用のpanelを生成する
			GameObject obj = Instantiate(verCheckParts.prefab) as GameObject;

			if( obj && verCheckParts.contents )
			{
				// 稼働可能な場合は何もしない
				obj.SetActive(verCheckParts.contents);
			}

			SendLog sendLog = this.GetComponent<SendLog>();
			// The log is sent only when a SendLog component sits on this object and the
			// version-check prefab is set.
			if (sendLog) {
                string name = SaveLoad.Data.playerInfo.name;
                sendLog.SendHiScore("none", 2, 1.0f, "__ACCESS__", "__ACCESS__");
			}
		}
	}

    public void GP_SceneLobby()
    {
         GameManagers.Scene.SceneChange_fadeout(SceneManager.enSCENE.lobbyBoardGame);
    }

    //ゲーム終了
    public void GP_ExitGame()
    {
        Application.Quit();
    }
}
