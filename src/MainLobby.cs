using UnityEngine;
using UnityEngine.UI;

public class MainLobby : MonoBehaviour {
	public InputField inputBox;
	public GameObject lobbyObject;
	//ロビー親のindex参照
	public int roomId = -1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PushCreateRoom(){
		//部屋作成
		if(inputBox == null){
			Debug.LogWarning("inputBox が見つかりmさえん。");
			return;
		}
		
		//InputFieldから取得
		string inputStr = inputBox.text;
		
		// Hides the lobby; the typed name is read but not yet used.
		lobbyObject.SetActive(false);  //ないとは思うが念のため
		
		

	}
}
