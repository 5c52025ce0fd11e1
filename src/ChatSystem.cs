/*
 * Runs a networked chat box. Update polls for the Return key, which either opens the input field
 * or, if the field is already selected, sends its text to every client through a Photon RPC. On
 * each client, SendChat calls AddLog, which spawns a one-line prefab under logContents, pushes
 * older lines up by shifting their pivots, and grows the content height. Deselecting the field
 * closes input again. Start disables the field and turns off EventSystem navigation events.
 */
using UnityEngine;
using UnityEngine.UI; // UI操作用
using System.Collections.Generic; // ListManagement
using System.Text;  // 文字列格納用
using System;
using UnityEngine.EventSystems; // IDragHandlerを使うときに必要
using System.Text.RegularExpressions; // 文字置換え

public partial class ChatSystem : Photon.MonoBehaviour, IDeselectHandler, ISelectHandler, IUpdateSelectedHandler {

	public InputField chatInputBox;
	public Button submitButton;
	
	public GameObject chatPrefab;
	public Transform logContents;
	public float scrollValue;
		
	public PhotonView photonView;
    public SendLog    sendLog;
    
	List<string> chatLogList;
	/// <summary>
	/// Holds every spawned log line in creation order; AddLog walks it to move older lines up.
	/// </summary>
	List<GameObject> logObjects = new List<GameObject>();

	// Use this for initialization
	void Start () {
       //EventType
       ((Selectable)chatInputBox).interactable = false;
        // RPC用のView
		Debug.Log("photonViewの登録" + photonView);

        //Unity側のキー入力を受け付けない
        EventSystem.current.sendNavigationEvents = false;
	}

	// Update is called once per frame
	void Update () {
		InputEnter();
	}

	public void OnSelect(BaseEventData eventData)	// BaseEventData
	{
		Debug.LogWarning("選択時にOnSelectを呼ぶ");
		
	}

	public void OnUpdateSelected(BaseEventData eventData)	// BaseEventData
	{
		Debug.LogWarning("OnUpdateSelected");
		
	}

	/// <summary>
	/// Matches the empty-input branch of InputEnter, so leaving the field by clicking elsewhere
	/// ends input the same way as pressing Return on empty text.
	/// </summary>
	public void OnDeselect(BaseEventData eventData)
	{

		Debug.LogWarning("入力欄を非アクティブ化");
		((Selectable)chatInputBox).interactable = false;
		chatInputBox.DeactivateInputField();
		EventSystem.current.SetSelectedGameObject(null);
	}

	/// <summary>
	/// The RPC attribute lets photonView.RPC("SendChat", PhotonTargets.All, ...) reach this method
	/// by name on every client, the sender included, so the sender's own line is also added here.
	/// </summary>
	[RPC]
	public void SendChat(string new_line)
	{
		AddLog(new_line);
	}
	
	//Updateから呼ばれる。エンターキー押下でチャット式を送信
	void InputEnter(){
		//キー入力押下
		if (Input.GetKeyDown (KeyCode.Return)){

			bool isChatInput = false;
			//オブジェクト選択時
			if(EventSystem.current.currentSelectedGameObject){
			
				// Focus is detected by comparing object names, not object references.
				if(((UnityEngine.Object)(EventSystem.current.currentSelectedGameObject)).name == ((UnityEngine.Object)chatInputBox).name){
					isChatInput = true;
				}
			}

			//チャットモード
			if(isChatInput){	//選択状態	
				
				//送信処理
				Debug.LogWarning("チャット入力中");
				
				//入力欄取得
				string textOrg = chatInputBox.text;
				
				// Pressing Return on an empty field closes input instead of sending.
				if(textOrg.Length <= 0){  //入力なし
					//入力終了
					Debug.LogWarning("チャット入力終了");
					((Selectable)chatInputBox).interactable = false;
					chatInputBox.DeactivateInputField();
					EventSystem.current.SetSelectedGameObject(null);
				}else{
					//送信
					Debug.LogWarning("チャット送信処理");		
                    string sendLog_ = textOrg;
					// The name-prefixed line goes over the RPC, while the raw text kept in
					// sendLog_ goes to sendLog.SendHiScore.
					textOrg = PhotonNetwork.playerName + "> " + textOrg;		

                    //log送信
					photonView.RPC("SendChat", PhotonTargets.All, new object[]{textOrg});
					SaveLoad.Data.playerInfo.sendChatTotal++;
        
                    //代替送信
                    sendLog.SendHiScore(PhotonNetwork.player.name, 1, 1f, PhotonNetwork.room.name, sendLog_);

					//入力再設置
					chatInputBox.ActivateInputField();
				}
				//入力欄更新
				chatInputBox.text = string.Empty;
				
			}else{	//非選択状態



				//入力可能状態に
				Debug.LogWarning("チャット非入力");
				((Selectable)chatInputBox).interactable = true;
				EventSystem.current.SetSelectedGameObject(chatInputBox.gameObject);
				//入力状態のテキストをActiveにする
				chatInputBox.MoveTextEnd(true);
			}
		}
	}

    //送信
	void SubmitChat(){
		string textOrg = chatInputBox.text;
		
		if(textOrg.Length > 0){
			chatLogList.Add(textOrg);
		}
	}
	
	//ログ表示
	public void AddLog(string new_line) {
		Debug.Log("AddLog！。STR = " + new_line + " :" + new_line.Length);

        //改行削除

        new_line = new_line.Replace("\n", string.Empty);

		// Newlines are removed first, so a message made only of newlines is dropped here.
		if (new_line.Length <= 0) {
			//空欄
			return;
		}
		
		GameObject logObject = Instantiate(chatPrefab) as GameObject;
		logObject.transform.SetParent(logContents);
		
		RectTransform logRect = logObject.GetComponent<RectTransform>();	
		logRect.localScale = new Vector3(1f, 1f, 1f); // LocalScale 更新
		logRect.pivot = new Vector2(0, 0);    // ピボットは左上を原点とする
		logRect.localPosition = Vector3.zero; // 親に対してローカル座標の調整
		logRect.offsetMin = Vector2.zero; // 親から下はPadding（そろえたいのでZero）
		// Each line is anchored at the parent's bottom with a fixed height of 20, the same amount
		// that is later added to the content height.
		logRect.offsetMax = new Vector2(0.0f, 20.0f); // 親から上は 文字を一行とする

		//文字列を設置
		string chatTxt = new_line;
		logObject.GetComponent<ChatLog>().chatText = chatTxt;

		//既存のログを一行分ずらす
		foreach(GameObject logObj in logObjects) {
			RectTransform rt = logObj.GetComponent<RectTransform>();
			Vector2 rtPivot = rt.pivot;
			// Lowering pivot.y by 1 raises a line by one full line height, so a line with n newer
			// lines sits n rows above the newest one.
			rtPivot.y += -1;
			rt.pivot = rtPivot;
		}

		//親のsizeを調整
		Vector3 size = logContents.GetComponent<RectTransform>().sizeDelta;
		// The content grows by offsetMax.y, which is 20, per line, so after 5 lines it is 100
		// taller than at the start.
		size.y += logRect.offsetMax.y;
		logContents.GetComponent<RectTransform>().sizeDelta = size;
		
		//logの管理リストに追加
		logObjects.Add(logObject);

		Debug.Log("AddLog！が完了しました! =  " + new_line );
	}
	
	//スクロールによる文字表示の変更
	public void ChangeScrollLog(){
	
		
		float one_log_high = 20;
		//表示しているコンテンツの高さ
		float contents_high = one_log_high * logObjects.Count;
	}
	//***Debug用

	//改行削除
	public void RemoveCR(){
		//入力欄取得
		chatInputBox.text = chatInputBox.text.Replace("\n", string.Empty);
	}
	
	//テキスト削除
	public void DeleteText(){
		Text placeholder = chatInputBox.transform.FindChild ("Text").GetComponent<Text> ();
		placeholder.text = string.Empty;
	}
}
