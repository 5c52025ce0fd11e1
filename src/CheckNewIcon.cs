/*
 * Unlocks achievement icons when the scene starts. It loads the icon CSV and makes the saved
 * openedIcon array as long as the IconList sprite array. It then checks every locked icon by
 * reading its condition type and threshold from that icon's CSV row and comparing the threshold
 * with a saved player total. Each match starts a coroutine that marks and saves the unlock at once
 * and posts a message a frame later, and one sound plays if anything was unlocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Listを扱う場合

public class CheckNewIcon : MonoBehaviour {

	/// <summary>
	/// Condition kinds come from casting the CSV joukenType integer, so an entry's position is its
	/// CSV value, and reordering entries changes which total a row checks.
	/// </summary>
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
		practiceEasy,
		practiceNormal,
		practiceHard,
		allUnlock,
	}
	
	/// <summary>
	/// Column positions within a CSV row; column 0 is never read.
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

	private const string cnsCSV_FILENAME = "IconList";

	public IconList iconList;
	public AudioClip getNewIconSe;
		
	/// <summary>
	/// Rows of the icon CSV, one per icon index, each a list of column strings, read through
	/// GetCSVvalue.
	/// </summary>
	List <List<string>> iconCSV = new List<List<string>>();
	// Use this for initialization
	void Start () {
		// Order matters: the CSV must be loaded and the saved array resized before
		// CheckNewIconMain indexes openedIcon by sprite index.
		SetupIconCSV();

		if(!IsMatchDatasIcon())
		{
			UpdateDatasIcon();
		}
		CheckNewIconMain();
	}
	
	// Update is called once per frame
	void Update () {
		// The L key posts a test message, and only while running in the Windows editor.
		if (Application.platform == RuntimePlatform.WindowsEditor
		    &&Input.GetKeyDown(KeyCode.L)) {
				Debug.Log ("[debug]L キーを押下した");
				GameManagers.menu.Message.AddMessage("わっほーい",
			                                PopMessageManager.enICON_MESSAGE.information,
			                                8f);		
		}
	}
	
	void CheckNewIconMain()
	{
		bool bAnyNewIcon	= false;
		int	unlockCount = 0;//解放の数
		for (int ni = 0; ni < iconList.iconSprite.Length; ni++) 
		{ 
			bool bIsConditionMatch = false;
			if (SaveLoad.Data.playerInfo.openedIcon [ni] != 0) 
			{
				//	既に解放されてる
				unlockCount++;
			}else{
				
				// Both columns must hold integer text, since Convert.ToInt32 throws otherwise; a
				// type number outside the enum hits no case and leaves the icon locked.
				System.Int32 conditionType = System.Convert.ToInt32( GetCSVvalue(ni, enCSV_HEADER.joukenType));
				System.Int32 conditionValue = System.Convert.ToInt32( GetCSVvalue(ni, enCSV_HEADER.joukenValue));
				switch( (enJOUKEN_TYPE)conditionType)
				{
				case enJOUKEN_TYPE.none:
					bIsConditionMatch = true;
					break;
				case enJOUKEN_TYPE.battleTotal:
					if(SaveLoad.Data.playerInfo.battleTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.winTotal:
					if(SaveLoad.Data.playerInfo.winTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.endLostTotal:
					if(SaveLoad.Data.playerInfo.endLostTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.endGetsTotal:
					if(SaveLoad.Data.playerInfo.endGetsTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.getColors:
					if(SaveLoad.Data.playerInfo.getColorsTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.getKuma:
					if(SaveLoad.Data.playerInfo.getKumaTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.getEat:
					if(SaveLoad.Data.playerInfo.getOutBoardTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.moveCount:
					if(SaveLoad.Data.playerInfo.selectedHandTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.otherEndGets:
					if(SaveLoad.Data.playerInfo.otherEndGetsTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.otherEndLost:
					if(SaveLoad.Data.playerInfo.otherEndLostTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.otherGets:
					if(SaveLoad.Data.playerInfo.otherGetsTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.otherLost:
					if(SaveLoad.Data.playerInfo.otherLostTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.ninzuu4under:
					// totalMin is declared here and reused by the next case, because switch
					// sections share one scope; for example 3 two-player, 2 three-player and 0
					// four-player games give 5.
					int totalMin = SaveLoad.Data.playerInfo.ninzuuTwoTotal
						+ SaveLoad.Data.playerInfo.ninzuuThreeTotal
						+ SaveLoad.Data.playerInfo.ninzuuFourTotal;
					if(  totalMin >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.ninzuu5upper:
					totalMin = SaveLoad.Data.playerInfo.ninzuuFiveTotal	+ SaveLoad.Data.playerInfo.ninzuuSixTotal;
					if(  totalMin >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.practiceEasy:
					if(SaveLoad.Data.playerInfo.easyWinTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.practiceNormal:
					if(SaveLoad.Data.playerInfo.normalWinTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.practiceHard:
					if(SaveLoad.Data.playerInfo.hardWinTotal >= conditionValue){
						bIsConditionMatch = true;
					}
					break;
				case enJOUKEN_TYPE.allUnlock:
					// unlockCount only includes icons at lower indices, whether opened earlier or
					// unlocked earlier in this loop; with 10 sprites this row matches once 9 of
					// those are counted, so its position in the list decides what it waits for.
					if(unlockCount >= iconList.iconSprite.Length - 1){
						bIsConditionMatch = true;
					}
					break;
				}
				if(bIsConditionMatch){

					// Unity runs the coroutine up to its first yield right away, so the flag is
					// saved before the loop goes on. Counting it here lets a later allUnlock row
					// see it.
					StartCoroutine( "UpdateNewIcon", ni);
					unlockCount++;
					bAnyNewIcon = true;
				}
			}
		}
		if (bAnyNewIcon) {
			GameManagers.Sound.PlayAudio_ready (getNewIconSe);
		}

	}

	/// <summary>
	/// Marks one icon open and saves at once, then a frame later posts the row's condition title.
	/// If the message manager is still null, it waits one more frame and ends without posting.
	/// </summary>
	IEnumerator UpdateNewIcon(int icon_id){

		SaveLoad.Data.playerInfo.openedIcon [icon_id] = 1;
		SaveLoad.Save ();

		//1フレーム待機
		yield return null;

		if(GameManagers.menu.Message == null){
			Debug.LogWarning("[コルーチン]UpdateNewIcon - loop");
			yield return null;
		}else{
			Debug.LogWarning("[コルーチン]UpdateNewIcon - submit");
			GameManagers.menu.Message.AddMessage("実績解除：" + GetCSVvalue(icon_id, enCSV_HEADER.msgJoukenTitle),
		                                PopMessageManager.enICON_MESSAGE.information,
		                                8f);		
		}
	}
	
	void SetupIconCSV()
	{
		iconCSV = GameManagers.Value.ReadCSV(cnsCSV_FILENAME, true);
	}
	
	bool IsMatchDatasIcon(){
		if (iconList == null) {
			return false;
		}
		if (SaveLoad.Data.playerInfo.openedIcon == null) {
			return false;
		}

		int	saveDataLength = SaveLoad.Data.playerInfo.openedIcon.Length;
		int	iconListLength = iconList.iconSprite.Length;
		return (saveDataLength == iconListLength);
	}
	
	void UpdateDatasIcon(){
		
		int	saveDataLength=0;
		if (SaveLoad.Data.playerInfo.openedIcon == null) {
			saveDataLength=0;
		}else{
			saveDataLength = SaveLoad.Data.playerInfo.openedIcon.Length;
		}
		int	iconListLength = iconList.iconSprite.Length;
		int []openIconBk =  SaveLoad.Data.playerInfo.openedIcon;
		// Array.Resize creates a new array when the saved one is null, drops trailing entries when
		// shrinking and keeps values when growing. Example: 5 saved entries and 8 sprites keep 0
		// to 4 and zero 5 to 7; 10 entries and 8 sprites drop two and skip the loop.
		System.Array.Resize<int>(ref openIconBk, iconListLength);

		for(int ni= saveDataLength;ni< iconListLength; ni++){
			openIconBk[ni] = 0;//解放ステータス
		}
		SaveLoad.Data.playerInfo.openedIcon = openIconBk;
		SaveLoad.Save ();
	}
	string GetCSVvalue(int index, enCSV_HEADER csv_type){
		// Only the row count is checked: a missing row yields the text (none), while a short row
		// or a negative index throws.
		if ( iconCSV.Count <= index ) {
			return "(none)";
		}
		return iconCSV [index][(int)csv_type];
	}
}
