/*
 * Shows the icon picker and the player's current icon. On start it adds one prefab instance under
 * the contents transform for each sprite whose saved openedIcon entry is nonzero, and gives that
 * instance's IconTask the sprite, this list and the sprite index. It then shows the saved iconId,
 * and ChangeMyIcon sets the master image and saves the chosen id.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconList : MonoBehaviour {
	[System.Serializable]
	public struct stICON_PARTS
	{
		public GameObject prefab;
		public GameObject contents;
	}

	public stICON_PARTS	iconParts;
	public Image	iconMasterImg;
	public Sprite[]	iconSprite;

	// Use this for initialization
	void Start () {
		AddIcon ();
		ChangeMyIcon (SaveLoad.Data.playerInfo.iconId);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddIcon()
	{
		int ni = -1;

		foreach (Sprite value in iconSprite) 
		{ 
			// ni advances before any skip, so it stays equal to the sprite's array index that
			// IconTask receives.
			ni++;
			if (!value) {
				continue;
			}
			if ( SaveLoad.Data.playerInfo.openedIcon.Length <= ni) {
				continue;
			}

			int openIcon = SaveLoad.Data.playerInfo.openedIcon[ni];
			if ( openIcon == 0) {
				continue;
			}

			GameObject createIcon	= (GameObject)Instantiate(
				iconParts.prefab,
				Vector3.zero,
				iconParts.contents.transform.localRotation );

			//生成時のオブジェクトのptrを、親に登録
			createIcon.transform.SetParent( iconParts.contents.transform, false );
			
			IconTask iconScript	= createIcon.GetComponent<IconTask>();
			if(iconScript){
				iconScript.iconSprite	= value;
				iconScript.iconList		= this;
				iconScript.iconId		= ni;
			}else{
				Debug.Log("IconTask が存在しません。");
			}
		}	
	}
	public void ChangeMyIcon(int id){
		Debug.Log ( string.Empty + iconMasterImg );
		if (iconMasterImg) {
			//自身のアイコンを反映
			iconMasterImg.sprite = iconSprite [id];

			//アイコン値を保存する
			SaveLoad.Data.playerInfo.iconId = id;
			SaveLoad.Save();
		}
	}
}
