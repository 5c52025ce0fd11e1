using UnityEngine;

//ルーム生成簡略化のスクリプト。ただの代入
public class CreateRoomInit : MonoBehaviour {
    bool isStarted;
	public int defaultDangoCount = -1;
	public string roomName = "none";
	public int addDangos = -1;
	public int addEnemys = -1;

	// Use this for initialization
	void Start () {
		isStarted = true;
 		// The object survives the scene load so its room settings reach the next scene, and then
 		// it destroys itself.
 		DontDestroyOnLoad(gameObject);
	}
	
	//シーン移行Update
	void OnLevelWasLoaded(int level){
		if(isStarted){
			Debug.LogWarning("シーン移行後のAwakeにてCallされます");
			// Invoking with zero delay runs the copy after the new scene's startup rather than
			// within this callback.
			Invoke("StartingInit",0.0f);
		}
	}

	//ゲームマネージャメンバ変数に、ルーム設定の初期を代入
	private void StartingInit(){
		// Destroyed once the invoke has come, so the settings are applied only on the first load
		// after Start.
		Destroy(gameObject);	//初回Loadのみ
		GameManagers.PlayerList.defaultColorsCount = defaultDangoCount;
		GameManagers.PlayerList.addDangosWithTurn = addDangos;
		GameManagers.PlayerList.addEnemysWithTurn= addEnemys;
        //1ゲームを開始する前に
        GameManagers.BoardList.GameTerm();
	}

	// Update is called once per frame
	void Update () {
	}
}
