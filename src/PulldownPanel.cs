using UnityEngine;
using UnityEngine.EventSystems;
using System;

//プルダウンパネル操作
public class PulldownPanel : MonoBehaviour,IPointerClickHandler {
	
    [Serializable]
    public struct stPULLDOWN_PARTS{
        public GameObject switchTrans;
    }
	//メニューパネル
	public stPULLDOWN_PARTS pulldownParts;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	//メニュー切替
	public void OnPointerClick(PointerEventData eventData){


		//押下時
		bool isOpen = GameObjectExtensions.GetActive(pulldownParts.switchTrans);
		// Each click flips the panel: open becomes closed and closed becomes open.
		pulldownParts.switchTrans.SetActive (!isOpen);
	}

    private void ClosePulldown(){
    }
}
