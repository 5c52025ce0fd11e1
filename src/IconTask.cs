/**
 * @file IconTask.cs
 * @brief 自分のアイコンをアイコン表から変更する押下時のスクリプト
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry in the icon picker; pressing it makes this icon the player's icon.
/// </summary>
public class IconTask : MonoBehaviour {
	public int iconId;//アイコン No
	public GameObject iconObject;//Icon自身
	public Sprite	iconSprite;
	public IconList 	iconList;
    public AudioClip changedIconSe;

	// Use this for initialization
	void Start () {
		// iconSprite is set by IconList.AddIcon after Instantiate, before this Start runs.
		Image	image = iconObject.GetComponent<Image>();
		if(image){
			image.sprite = iconSprite;//表示の賞状
		}else{
			Debug.Log("Image が存在しません。");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	///  @param[in] アイコン画像を変更 
	/// </summary>
	public void GP_ChangeIcon ()
	{
		iconList.ChangeMyIcon(iconId);	//Icon変更処理
        GameManagers.Sound.PlayAudio_ready(changedIconSe);
	}
}
