/*
 * Fills a statistics screen with the player's saved totals once, when the component starts. Each
 * Text slot in the serialized struct is checked before use, so any slot left unassigned in the
 * Inspector is skipped and the rest still render. Values come straight from
 * SaveLoad.Data.playerInfo and are written with ToString, except the average selection time, which
 * is computed from two totals. Drawing happens only in Start and Update is empty, so totals that
 * change while the screen is open are not shown until the component starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleStatus : MonoBehaviour {

	[System.Serializable]
	public struct stSTATUS_TEXTS
	{
		public Text battleTotalTxt;
		public Text winTotalTxt;
		public Text loseTotalTxt;
		public Text getPinkTotalTxt;
		public Text getWhiteTotalTxt;
		public Text getGreenTotalTxt;
		public Text getColorsTotalTxt;
		public Text getKumaTotalTxt;
		public Text getBoardOutTotalTxt;

		/// <summary>
		/// Five slots for the ninzuuTwo to ninzuuSix totals, each filled from the playerInfo field
		/// with the matching name.
		/// </summary>
		public Text ninzuuTwoTxt;
		public Text ninzuuThreeTxt;
		public Text ninzuuFourTxt;
		public Text ninzuuFiveTxt;
		public Text ninzuuSixTxt;

		public Text getPointTotalTxt;
		public Text getPointCountTxt;

		public Text endGetsTotalTxt;
		public Text endLostTotalTxt;
		public Text otherGetsTotalTxt;
		public Text otherLostTotalTxt;
		public Text otherEndGetsTotalTxt;
		public Text otherEndLostTotalTxt;

		public Text selectedHandOneTotalTxt;
		public Text selectedHandTwoTotalTxt;
		public Text selectedHandThreeTotalTxt;
		//　平均カード選択時間
		public Text selectedTimeTotalTxt;
		//　総カード選択回数
		public Text selectedHandTotalTxt;

		public Text sendChatTotalTxt;
		//　かんたんプレイ回数
		public Text easyPlayTotalTxt;
		//　かんたんプレイ勝利
		public Text easyWinTotalTxt;
		//　ふつうプレイ回数
		public Text normalPlayTotalTxt;
		//　ふつうプレイ勝利
		public Text normalWinTotalTxt;
		//　むずかしいプレイ回数
		public Text hardPlayTotalTxt;
		//　むずかしいプレイ勝利
		public Text hardWinTotalTxt;
	}

	public stSTATUS_TEXTS statusTexts;

	public BattleStatus ()
	{

	}

	/// <summary>
	/// SaveLoad.Data and its playerInfo must already be available here, because DrawTexts reads
	/// them without any null check.
	/// </summary>
	void Start ()
	{
		DrawTexts ();
	}

	void Update ()
	{

	}

	/// <summary>
	/// 画面を描画
	/// </summary>
	private void DrawTexts()
	{
		// Unity's Object truth test is false for both unassigned and destroyed components, so each
		// guard like this one covers a slot left empty in the Inspector.
		if ( statusTexts.battleTotalTxt )
		{
			statusTexts.battleTotalTxt.text = SaveLoad.Data.playerInfo.battleTotal.ToString();
		}
		if ( statusTexts.winTotalTxt )
		{
			statusTexts.winTotalTxt.text = SaveLoad.Data.playerInfo.winTotal.ToString();
		}
		if ( statusTexts.loseTotalTxt )
		{
			statusTexts.loseTotalTxt.text = SaveLoad.Data.playerInfo.loseTotal.ToString();
		}
		if ( statusTexts.getPinkTotalTxt )
		{
			statusTexts.getPinkTotalTxt.text = SaveLoad.Data.playerInfo.getPinkTotal.ToString();
		}
		if ( statusTexts.getWhiteTotalTxt )
		{
			statusTexts.getWhiteTotalTxt.text = SaveLoad.Data.playerInfo.getWhiteTotal.ToString();
		}
		if ( statusTexts.getGreenTotalTxt )
		{
			statusTexts.getGreenTotalTxt.text = SaveLoad.Data.playerInfo.getGreenTotal.ToString();
		}
		if ( statusTexts.getColorsTotalTxt )
		{
			statusTexts.getColorsTotalTxt.text = SaveLoad.Data.playerInfo.getColorsTotal.ToString();
		}
		if ( statusTexts.getKumaTotalTxt )
		{
			statusTexts.getKumaTotalTxt.text = SaveLoad.Data.playerInfo.getKumaTotal.ToString();
		}
		if ( statusTexts.getBoardOutTotalTxt )
		{
			// The board-out slot reads getOutBoardTotal, whose name differs in word order from the
			// Text field's name.
			statusTexts.getBoardOutTotalTxt.text = SaveLoad.Data.playerInfo.getOutBoardTotal.ToString();
		}
		if ( statusTexts.ninzuuTwoTxt )
		{
			statusTexts.ninzuuTwoTxt.text = SaveLoad.Data.playerInfo.ninzuuTwoTotal.ToString();
		}
		if ( statusTexts.ninzuuThreeTxt )
		{
			statusTexts.ninzuuThreeTxt.text = SaveLoad.Data.playerInfo.ninzuuThreeTotal.ToString();
		}
		if ( statusTexts.ninzuuFourTxt )
		{
			statusTexts.ninzuuFourTxt.text = SaveLoad.Data.playerInfo.ninzuuFourTotal.ToString();
		}
		if ( statusTexts.ninzuuFiveTxt )
		{
			statusTexts.ninzuuFiveTxt.text = SaveLoad.Data.playerInfo.ninzuuFiveTotal.ToString();
		}
		if ( statusTexts.ninzuuSixTxt )
		{
			statusTexts.ninzuuSixTxt.text = SaveLoad.Data.playerInfo.ninzuuSixTotal.ToString();
		}
		if ( statusTexts.endGetsTotalTxt )
		{
			statusTexts.endGetsTotalTxt.text = SaveLoad.Data.playerInfo.endGetsTotal.ToString();
		}
		if ( statusTexts.endLostTotalTxt )
		{
			statusTexts.endLostTotalTxt.text = SaveLoad.Data.playerInfo.endLostTotal.ToString();
		}
		if ( statusTexts.otherGetsTotalTxt )
		{
			statusTexts.otherGetsTotalTxt.text = SaveLoad.Data.playerInfo.otherGetsTotal.ToString();
		}
		if ( statusTexts.otherLostTotalTxt )
		{
			statusTexts.otherLostTotalTxt.text = SaveLoad.Data.playerInfo.otherLostTotal.ToString();
		}
		if ( statusTexts.otherEndGetsTotalTxt )
		{
			statusTexts.otherEndGetsTotalTxt.text = SaveLoad.Data.playerInfo.otherEndGetsTotal.ToString();
		}
		if ( statusTexts.otherEndLostTotalTxt )
		{
			statusTexts.otherEndLostTotalTxt.text = SaveLoad.Data.playerInfo.otherEndLostTotal.ToString();
		}
		if ( statusTexts.selectedHandOneTotalTxt )
		{
			statusTexts.selectedHandOneTotalTxt.text = SaveLoad.Data.playerInfo.selectedHandOneTotal.ToString();
		}
		if ( statusTexts.selectedHandTwoTotalTxt )
		{
			statusTexts.selectedHandTwoTotalTxt.text = SaveLoad.Data.playerInfo.selectedHandTwoTotal.ToString();
		}
		if ( statusTexts.selectedHandThreeTotalTxt )
		{
			statusTexts.selectedHandThreeTotalTxt.text = SaveLoad.Data.playerInfo.selectedHandThreeTotal.ToString();
		}
		if ( statusTexts.selectedHandTotalTxt )
		{
			// This same selectedHandTotal is also the divisor for the average selection time
			// below.
			statusTexts.selectedHandTotalTxt.text = SaveLoad.Data.playerInfo.selectedHandTotal.ToString();
		}
		if ( statusTexts.sendChatTotalTxt )
		{
			statusTexts.sendChatTotalTxt.text = SaveLoad.Data.playerInfo.sendChatTotal.ToString();
		}
		if ( statusTexts.selectedTimeTotalTxt )
		{
			// A zero or negative hand count shows "0" instead of dividing, since float division by
			// zero would print NaN or Infinity.
			if ( SaveLoad.Data.playerInfo.selectedHandTotal <= 0 )
			{
				statusTexts.selectedTimeTotalTxt.text = "0";
			}
			else
			{
				// The hand count is cast to float so the division keeps its fraction; for example 25
				// / 8 gives "3.13" with two decimals.
				float time = SaveLoad.Data.playerInfo.selectedTimeTotal;
				float hands = (float) SaveLoad.Data.playerInfo.selectedHandTotal;

				// The "f2" format rounds to two decimals using the current culture, so the decimal
				// separator can be a comma on some systems.
				statusTexts.selectedTimeTotalTxt.text = ( time / hands ).ToString( "f2" );
			}
		}
		// The three difficulty pairs come last; play and win counts are each shown on their own,
		// with no win rate derived from them.
		if ( statusTexts.easyPlayTotalTxt )
		{
			statusTexts.easyPlayTotalTxt.text = SaveLoad.Data.playerInfo.easyPlayTotal.ToString();
		}
		if ( statusTexts.easyWinTotalTxt )
		{
			statusTexts.easyWinTotalTxt.text = SaveLoad.Data.playerInfo.easyWinTotal.ToString();
		}
		if ( statusTexts.normalPlayTotalTxt )
		{
			statusTexts.normalPlayTotalTxt.text = SaveLoad.Data.playerInfo.normalPlayTotal.ToString();
		}
		if ( statusTexts.normalWinTotalTxt )
		{
			statusTexts.normalWinTotalTxt.text = SaveLoad.Data.playerInfo.normalWinTotal.ToString();
		}
		if ( statusTexts.hardPlayTotalTxt )
		{
			statusTexts.hardPlayTotalTxt.text = SaveLoad.Data.playerInfo.hardPlayTotal.ToString();
		}
		if ( statusTexts.hardWinTotalTxt )
		{
			statusTexts.hardWinTotalTxt.text = SaveLoad.Data.playerInfo.hardWinTotal.ToString();
		}
	}
}
