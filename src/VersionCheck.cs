/*
 * Compares the running game version with a version downloaded at start and routes the player.
 * Equal versions move to the lobby after a short pause, and a negative remote value shows
 * maintenance. Any other value shows either a failure text or the mismatch object. GET starts the
 * WaitForRequest coroutine, and when it finishes, SetNetworkText reads networkType to treat the
 * body as a version or as a download link. Update counts down a ten-second timeout that reports
 * failure until a version has been compared.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class VersionCheck : MonoBehaviour
{
	public enum enNETROWK_TYPE
	{
		none = 0,
		receive,
		check,
		match,
		nonMatch,
		version,
		download_url,
		black_list
	};

	/// <summary>
	/// Downloaded version text is cut to this length, and CheckMatchVersion parses only text
	/// shorter than it.
	/// </summary>
	const int cnsMAXLENGTH = 8;

	//画面表示用
	public Text verNowText;
	public Text verMostText;
	public Text verStatus;
	public GameObject nonMatchMessage;

	//タイムアウト用
	public float timeOut;//タイムアウト用変数
	/// <summary>
	/// Set by CheckMatchVersion; stops the timeout message in Update.
	/// </summary>
	bool isGetVer;
	
	/// <summary>
	/// Set before each GET and read when a response arrives, so a response is handled as whatever
	/// kind was requested last.
	/// </summary>
	public enNETROWK_TYPE networkType;


	//------------------------------------------------------------------
	// Use this for initialization
	//------------------------------------------------------------------
	void Start ()
	{
		Debug.LogWarning(string.Empty);
		networkType = enNETROWK_TYPE.none;
		//タイムアウト用　時間
		timeOut = 10f;

		//オブジェクトのテキストに保存されているバージョンを取得、表示
		DrawNowVersion();
		
		//指定のURLからバージョンを取得、表示
		DrawMostVersion();
		
	}//void Start ()




	//------------------------------------------------------------------
	void Update()
	{
		//タイムアウトカウントダウン
		timeOut -= Time.deltaTime;
		//タイムアウト時はメッセージをだして終了
		if (timeOut <= 0f && isGetVer == false)
		{
			// Repeats on every frame past the timeout until a version is compared, for example
			// after a failed download.
			MacthAction_failure();
		}
		
	}//void Update()




	//------------------------------------------------------------------
	//　マッチング報知　成功
	//------------------------------------------------------------------
	private void MacthAction_success()
	{
		GameManagers.Scene.SceneChange_fadeout (SceneManager.enSCENE.lobbyBoardGame);
	}//void MacthAction_success()


	
	//------------------------------------------------------------------
	//　マッチング報知　解除
	//------------------------------------------------------------------
	private void MacthAction_unmatch()
	{
		ActiveNonMatchObject();
	}//void MacthAction_unmatch()


	
	//------------------------------------------------------------------
	//　マッチング報知　メンテナンス
	//------------------------------------------------------------------
	private void MacthAction_maintenance()
	{
		verStatus.text = "現在メンテナンス中です。";
	}//void MacthAction_maintenance()


	
	//------------------------------------------------------------------
	//　マッチング報知　失敗
	//------------------------------------------------------------------
	private void MacthAction_failure()
	{
		verStatus.text = "バージョンの取得に失敗しました。もう一度お試し下さい。";
	}//void MacthAction_failure()





	//------------------------------------------------------------------
	//　不一致メッセージを有効にする
	//------------------------------------------------------------------
	private void ActiveNonMatchObject()
	{
		nonMatchMessage.SetActive(true);
	}//void ActiveNonMatchObject()




	//------------------------------------------------------------------
	//　バージョンチェック
	//------------------------------------------------------------------
	private void CheckMatchVersion()
	{
		Debug.Log(" - this.verNowText.text" + this.verNowText.text);
		Debug.Log(" - this.verMostText.text" + this.verMostText.text);
		// Both texts must parse as floats; float.Parse throws on anything else.
		float nowVer = float.Parse(this.verNowText.text);
		float mostVer = 0;
		Debug.Log("aaa  / " + this.verMostText.text.Length);
		// Text of exactly eight characters, the most SetNetworkText leaves, is not parsed, so
		// mostVer stays 0 and the failure branch runs unless nowVer is also 0.
		if(this.verMostText.text.Length < cnsMAXLENGTH)
		{
			mostVer = float.Parse(this.verMostText.text);
		}
		// Set before branching, so a maintenance or failure result also stops the timeout message.
		isGetVer = true;
		
		// Order matters: negative means maintenance, equality comes next, and 0 means no usable
		// number. Example: local 1.05 with remote text 1.05 matches and moves on after 1.5 s.
		if(mostVer < 0)
		{
			verStatus.text = "現在メンテナンス中です。時間を置いて再接続して下さい。";
			MacthAction_maintenance();
		}
		else if(nowVer == mostVer)
		{
			verStatus.text = "最新バージョンです。";
			// The delay leaves the status text readable before the scene fade starts.
			Invoke("MacthAction_success", 1.5f);
		}
		else if(mostVer == 0)
		{
			verStatus.text = "バージョンの取得に失敗しました。";
			MacthAction_failure();
		}
		else
		{
			verStatus.text = "最新バージョンではありません。";
			MacthAction_unmatch();
		}
		
	}//void CheckMatchVersion()




	//------------------------------------------------------------------
	//　ネットから取得できた文字列を設定
	//------------------------------------------------------------------
	private void SetNetworkText( string net_text )
	{
		switch( networkType )
		{
			case enNETROWK_TYPE.version:
				//ロード文字列の調整
				if(net_text.Length >= cnsMAXLENGTH)
				{
					// A 10-character body keeps only its first 8 characters.
					verMostText.text = net_text.Substring(0, cnsMAXLENGTH);
				}
				else
				{
					verMostText.text = net_text;
				}
				CheckMatchVersion();
				break;

			case enNETROWK_TYPE.download_url:
				// Only absolute http or https links are opened; anything else is logged and
				// ignored.
				if (IsWebUrl(net_text))
				{
					Application.OpenURL(net_text);
				}
				else
				{
					Debug.LogWarning("OpenDownloadUrl - URL is not http/https: " + net_text);
				}
				break;

			default:
				break;
		}
		
	}//void SetNetworkText( string net_text )

	private static bool IsWebUrl( string text )
	{
		System.Uri uri;
		// Trims before parsing; null, relative or malformed text gives false.
		if (text == null || !System.Uri.TryCreate(text.Trim(), System.UriKind.Absolute, out uri))
		{
			return false;
		}
		return uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps;
	}
	


	//------------------------------------------------------------------
	//　今のバージョンを表示
	//------------------------------------------------------------------
	private void DrawNowVersion()
	{
		//パブリックであるGameManagersの、publicであるValue変数のnowGameVersionを参照。
		verNowText.text = GameManagers.Value.versionNow.ToString("f2");
		
	}//void DrawNowVersion()




	//------------------------------------------------------------------
	//　最新のバージョンを取得
	//------------------------------------------------------------------
	private void DrawMostVersion()
	{
		//取得文字列
		string str = "http://downloads.example/Unity/dango_oyaji/do_ver.txt";
		// Must be set before GET so the response is read as a version string.
		networkType = enNETROWK_TYPE.version;
		WWW www = GET(str);
		
	}//void DrawMostVersion()




	//------------------------------------------------------------------
	//　リンク連結
	//------------------------------------------------------------------
	private void OpenDownloadUrl()
	{
		Debug.Log("OpenDownloadUrl - begin");
		//ダウンロード先
		string str = "http://downloads.example/Unity/dango_oyaji/do_url.txt";
		// Switches response handling to the download link before the request goes out.
		networkType = enNETROWK_TYPE.download_url;
		WWW www = GET(str);
		Debug.Log("OpenDownloadUrl - end");
		
	}//void OpenDownloadUrl()


	
	//------------------------------------------------------------------
	//　外部ダウンロード
	//------------------------------------------------------------------
	public WWW GET(string url)
	{
		Debug.Log("GET - begin");
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
		Debug.Log("GET - end");
		// Returned before the download finishes; the result is handled in WaitForRequest.
		return www;
		
	}//WWW GET(string url)




	//------------------------------------------------------------------
	//　外部ダウンロード 終了待機
	//------------------------------------------------------------------
	private IEnumerator WaitForRequest(WWW www)
	{
		Debug.Log("WaitForRequest - begin");
		// Yielding the request resumes the coroutine only once the download is done.
		yield return www;
		Debug.Log("#");
		// check for errors
		
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			// Only an error-free download reaches SetNetworkText; on error isGetVer stays false
			// and the timeout message follows.
			SetNetworkText(www.text);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		Debug.Log("WaitForRequest - end");
		
	}//IEnumerator WaitForRequest(WWW www)




	//------------------------------------------------------------------
	//　外部ダウンロードゲーム公開
	//------------------------------------------------------------------
	public void GP_OpenDownloadUrl()
	{
		OpenDownloadUrl();
		
	}//public void GP_OpenDownloadUrl()




	//------------------------------------------------------------------
	//　ゲーム終了
	//------------------------------------------------------------------
	public void GP_ExitGame()
	{
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}//public void GP_ExitGame()

}//public class VersionCheck : MonoBehaviour
