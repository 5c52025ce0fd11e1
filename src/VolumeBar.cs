/*
 * Ties the volume sliders to the game's volume settings. InitVolume copies the saved SE and BGM
 * volumes into their sliders and applies them through ChangeVolume. ChangeVolume writes the slider
 * value to GameManagers.Value, updates the sound system for SE and BGM, and shows the value times
 * ten.
 */
using UnityEngine;
using System; // Serializable用
using UnityEngine.UI;

public class VolumeBar : MonoBehaviour {
	
	public bool isMoveLobbyButton;

	public Transform moveLobbyButton;

	//enum分の配列
	public GameObject[] sliders;
	
	//構造体版
	public stSLIDER[] sliders2;

	bool isUpdate;
	// Use this for initialization
	void Start () {
		isUpdate = true;

		//ロビーに移動するボタンの表示切替
		moveLobbyButton.gameObject.SetActive (isMoveLobbyButton);
	}
	
	// Update is called once per frame
	void Update () {


	}

	public void InitVolume(){
		sliders2[(int)enSLIDER.se].slider.value = SaveLoad.Data.setting.volumeSE;
		sliders2[(int)enSLIDER.bgm].slider.value = SaveLoad.Data.setting.volumeBGM;
		Debug.LogWarning("ボリーム初期化" + sliders2[(int)enSLIDER.bgm].value.text);

		ChangeVolume((int)enSLIDER.se);
		ChangeVolume((int)enSLIDER.bgm);
	}
	
	/// <summary>
	/// These values index sliders2, so se is element 0, bgm is element 1 and mst is element 2.
	/// </summary>
	public enum enSLIDER{
        se,
		bgm,
        mst,
	}
	//スライダー構造体
	[Serializable]
	public struct stSLIDER{
		public Slider slider;
		public Text value;
	}
	
	public void ChangeVolume(int slider_type){
		//値を取得
		float val = sliders2[slider_type].slider.value;

		Debug.Log("音量調整");

		switch((enSLIDER)slider_type){
			case enSLIDER.se:
				GameManagers.Value.VolumeSe = val;
				GameManagers.Sound.ChangeSeVolume();
				break;
			case enSLIDER.bgm:
				GameManagers.Value.VolumeBgm = val;
				GameManagers.Sound.ChangeBgmVolume = val;
				break;
            case enSLIDER.mst:
				GameManagers.Value.VolumeMaster = val;
				break;
		}
		//値を表示
		string format = "f1";
		// The label shows value×10 with one decimal, so 0.45 shows as 4.5; from 9.9 upward it uses
		// N0, so a full slider shows 10.
		float valuebox = sliders2[slider_type].slider.value * 10;
		if(valuebox >= 9.9f){
			format = "N0";
		}
		sliders2[slider_type].value.text = valuebox.ToString(format);
	}

}
