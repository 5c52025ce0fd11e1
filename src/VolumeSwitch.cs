/*
 * Toggles a volume panel's animation and saves the volumes. switchVolumeBox flips the Animator's
 * Init flag and sets Fadeout to Init's previous value, then stores the current SE and BGM volumes
 * and calls SaveLoad.Save.
 */
using UnityEngine;

public class VolumeSwitch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void switchVolumeBox(GameObject obj){


		if (!obj) {
			return;
		}
		Debug.Log("ボリュームウィンドウ閉じる");
		Animator anim = obj.transform.GetComponent<Animator>();
		bool flag = anim.GetBool("Init");
			

		anim.SetBool("Fadeout", flag);
		anim.SetBool("Init", !flag);

		//保存する
		SaveLoad.Data.setting.volumeSE = GameManagers.Value.VolumeSe;
		SaveLoad.Data.setting.volumeBGM = GameManagers.Value.VolumeBgm;
		SaveLoad.Save ();
	}
}
