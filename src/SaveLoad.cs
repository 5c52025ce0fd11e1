/*
 * Keeps all save data in one static object, stored in PlayerPrefs as a single JSON string under
 * one key. Data loads that object the first time it is read, so callers can change fields without
 * calling Load first. Save writes whatever Data holds and flushes PlayerPrefs. Load replaces the
 * held object.
 */
using UnityEngine;
using System; // Serializable用

//===========================
// セーブデータ管理クラス
//
// プレイヤー情報・設定を PlayerPrefs に1つのJSONとして保存する。
// Data は初回参照時に保存済みの内容を読み込む。
//===========================
public class SaveLoad
{
	private const string cnsSAVE_KEY = "SaveData";

	[Serializable]
	public class stPLAYER_INFO
	{
		public string name;			// 未保存なら null (NameChangeがゲスト名を付ける)
		public int iconId;
		public int[] openedIcon;	// アイコン解放状態 (0:未解放)

		public int battleTotal;
		public int winTotal;
		public int loseTotal;

		public int getPinkTotal;
		public int getWhiteTotal;
		public int getGreenTotal;
		public int getColorsTotal;
		public int getKumaTotal;
		public int getOutBoardTotal;

		public int ninzuuTwoTotal;
		public int ninzuuThreeTotal;
		public int ninzuuFourTotal;
		public int ninzuuFiveTotal;
		public int ninzuuSixTotal;

		public int endGetsTotal;
		public int endLostTotal;
		public int otherGetsTotal;
		public int otherLostTotal;
		public int otherEndGetsTotal;
		public int otherEndLostTotal;

		public int selectedHandOneTotal;
		public int selectedHandTwoTotal;
		public int selectedHandThreeTotal;
		public int selectedHandTotal;
		public float selectedTimeTotal;

		public int sendChatTotal;

		public int easyPlayTotal;
		public int normalPlayTotal;
		public int hardPlayTotal;
		public int easyWinTotal;
		public int normalWinTotal;
		public int hardWinTotal;
	}

	[Serializable]
	public class stSETTING
	{
		public float volumeSE = 0.5f;
		public float volumeBGM = 0.5f;
	}

	[Serializable]
	public class stWEB_TEST
	{
		public int testWeb;
		public int testWeb2;
	}

	[Serializable]
	public class stSAVE_DATA
	{
		public stPLAYER_INFO playerInfo = new stPLAYER_INFO();
		public stSETTING setting = new stSETTING();
		public stWEB_TEST webTest = new stWEB_TEST();
	}

	/// <summary>
	/// Null until Data is first read or Load is called.
	/// </summary>
	private static stSAVE_DATA data;

	public static stSAVE_DATA Data {
		get {
			if (data == null) Load();
			return data;
		}
	}

	public static void Save()
	{
		// Goes through Data rather than the field, so saving before any load first reads the
		// stored save and then writes it back.
		PlayerPrefs.SetString(cnsSAVE_KEY, JsonUtility.ToJson(Data));
		PlayerPrefs.Save();
	}

	// 保存が無ければ初期値
	public static void Load()
	{
		// Replacing the object drops any changes made through Data since the last Save; with no
		// stored key, every setting starts at its initial value, such as volumes of 0.5.
		data = PlayerPrefs.HasKey(cnsSAVE_KEY) ? JsonUtility.FromJson<stSAVE_DATA>(PlayerPrefs.GetString(cnsSAVE_KEY)) : new stSAVE_DATA();
	}
}
