/*
 * Sends one score record as escaped GET query parameters to the configured URL. The request object
 * is not kept, so no reply or error is ever read; time uses the invariant culture so it always has
 * a '.' decimal point.
 */
using UnityEngine;

//===========================
// ログ送信クラス
//
// 値をURLに付けてGETで送る。返答は待たない。
//===========================
public class SendLog : MonoBehaviour
{
	public string url;	// 送信先

	public void SendHiScore(string name, int score, float time, string room, string text)
	{
		if (string.IsNullOrEmpty(url)) {
			Debug.LogWarning("SendLogの送信先が未設定です。");
			return;
		}
		new WWW(url + "?name=" + WWW.EscapeURL(name) + "&score=" + score + "&time=" + time.ToString(System.Globalization.CultureInfo.InvariantCulture)
		        + "&room=" + WWW.EscapeURL(room) + "&text=" + WWW.EscapeURL(text));
	}
}
