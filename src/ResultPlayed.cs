/*
 * Fills an achievement grid and its detail panel. Start loads the icon CSV, sets the four detail
 * texts to a dash, and adds one cell per IconList sprite. Each cell's first child Image gets the
 * sprite, its IconTableTask points back here with the sprite index, and locked icons fade to 0.3
 * alpha. A pressed cell calls UpdateIconInfo, which fills the texts from that icon's CSV row.
 */
using UnityEngine;
using System.Collections.Generic; // Listを扱う場合
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResultPlayed : GridAdmin
{
	/// <summary>
	/// Same column layout as in CheckNewIcon; both read the same CSV file name.
	/// </summary>
	public enum enCSV_HEADER {
		iconId = 1,
		name,
		msgMain,
		msgJoukenTitle,
		joukenType,
		joukenValue,
		msgJoukenMain,
	}
	public enum enJOUKEN_TYPE
	{
		none,
		battleTotal,
		winTotal,
		endLostTotal,
		endGetsTotal,
		getColors,
		getKuma,
		getEat,
		moveCount,
		otherEndGets,
		otherEndLost,
		otherGets,
		otherLost,
		ninzuu4under,
		ninzuu5upper,
	};

	private const string cnsCSV_FILENAME = "IconList";


	public IconList iconList;

	public Text	iconNameTxt;
	public Text	iconMessageTxt;
	public Text	iconJoukenTitleTxt;
	public Text	iconJoukenMainTxt;


	List <List<string>> iconCSV = new List<List<string>>();
	// Use this for initialization
	void Start () {
		SetupIconCSV();
		ResulutPlayedInit();

		DefaultGrid ();
		CheckResultPlayed ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResulutPlayedInit(){
		string str = "-";
		iconNameTxt.text = str;	
		iconMessageTxt.text = str;
		iconJoukenTitleTxt.text = str;		
		iconJoukenMainTxt.text = str;
	}

	public void UpdateIconInfo(int icon_id){
		iconNameTxt.text = GetCSVvalue(icon_id, enCSV_HEADER.name);
		iconMessageTxt.text = string.Empty;
		string icon_title		= GetCSVvalue(icon_id, enCSV_HEADER.msgJoukenTitle);
		// A locked icon's title becomes one question mark per character, so a 5-character title
		// shows as ?????.
		if (SaveLoad.Data.playerInfo.openedIcon [icon_id] == 0) {
			int str_len = icon_title.Length;
			icon_title = string.Empty;
			for(int ni=0;ni< str_len;ni++){
				icon_title+= "?";
			}
		}

		iconJoukenTitleTxt.text = icon_title;
		iconJoukenMainTxt.text = GetCSVvalue(icon_id, enCSV_HEADER.msgJoukenMain);
	}

	void SetupIconCSV()
	{
		iconCSV = GameManagers.Value.ReadCSV(cnsCSV_FILENAME, true);
	}
	
	void CheckResultPlayed()
	{
		if (iconList == null) {
			Debug.LogWarning ("★CheckResultPlayed: IconListが未登録です.");
			return;
		}

		// ni counts up with the foreach so it matches the sprite index.
		int ni = -1;
		foreach (Sprite value in iconList.iconSprite) 
		{ 
			ni++;
			int []openIcon = SaveLoad.Data.playerInfo.openedIcon;
			Debug.Log ("sprite名：" + value.name);
			Transform	cell = AddGrid ();
			Transform	image_select = cell.GetChild(0);

			if(image_select){

				Image	image = image_select.GetComponent<Image> ();
				if(image){
					image.sprite = value;

					IconTableTask tipsScript = cell.GetComponent<IconTableTask>();
					if(tipsScript){
						tipsScript.iconId = ni;
						tipsScript.resultPlayed = this;
					}else{
						Debug.LogWarning("★tipsScript が存在しません.");
					}
					// openIcon must have an entry for every sprite index; the fade keeps the
					// image's RGB and changes only alpha.
					if(openIcon[ni] == 0){
						Color c= image.color;
						c.a = 0.3f;
						image.color = c;
					}
				}
			}
		}
	}
	string GetCSVvalue(int index, enCSV_HEADER csv_type){
		if ( iconCSV.Count <= index ) {
			return "(none)";
		}
		return iconCSV [index][(int)csv_type];
	}
}
