/*
 * Edits the player name through an InputField. Start shows the saved name, saving a default first
 * when none exists. Clicking, deselecting, or Return while anything is selected all call
 * InputPlayerName, which commits the text when the field is the selected object and otherwise
 * activates and selects it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NameChange : MonoBehaviour, IPointerClickHandler, IDeselectHandler {
	public InputField inputName;
	public Text		imeDraw;	
	public Text	dbgVec;

	// Use this for initialization
	void Start () 
	{
		string showName = SaveLoad.Data.playerInfo.name;
		// Only null gets the default; an empty saved name is shown as it is.
		if (showName == null) {
			showName = "ゲスト団子";
			SetPlayerName(showName);
		}
		inputName.text = showName;//表示の反映
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Return)
		    && IsInputNow()
		    ) {
			InputPlayerName ();
		}
	}
	void FixedUpdate(){
	}
	public void GC_ResizeImePos()
	{
		Debug.Log("GC_ResizeImePos");
	}

	// クリックされた時に呼ばれます
	
	public void OnPointerClick(PointerEventData eventData)
	{
		inputName.interactable = true;
		InputPlayerName ();
	}
	
	// 選択状態から対象が外れた時に呼ばれます
	
	public void OnDeselect(BaseEventData eventData)
	{
		InputPlayerName ();
	}

	public void InputPlayerName ()
	{
		bool bIsEditing = false;
		// Editing is detected by comparing object names, so another selected object with the same
		// name counts too.
		if (EventSystem.current.currentSelectedGameObject
		    && EventSystem.current.currentSelectedGameObject.name == inputName.name) {
				bIsEditing = true;
		}



		if (bIsEditing) {
			Debug.Log( "入力中" );
			//入力中
			string nowInput = inputName.text;
			inputName.interactable = false;

			// Empty text is not saved; the field is just closed and the saved name stays.
			if (nowInput.Length <= 0) {
				inputName.interactable = false;
				inputName.DeactivateInputField();
			} else {
				SetPlayerName (nowInput);
			}

		} else {
			Debug.Log( "入力前" );
			//入力前
			inputName.interactable = true;//再度変更可
			inputName.ActivateInputField();
			EventSystem.current.SetSelectedGameObject(inputName.gameObject);
		}
	}
	
	void SetPlayerName(string name){
		SaveLoad.Data.playerInfo.name = name;
		SaveLoad.Save ();
	}

	bool IsInputNow(){
		bool bIsInputNow = false;
		if (EventSystem.current.currentSelectedGameObject) {
			bIsInputNow = true;
		}
		return bIsInputNow;
	}

	public void ChangeName()
	{
	}

}
