/*
 * Runs the title scene against Play's local web server. Play.Serve sets the version and download
 * address the server returns, a click on the title starts the check, and waits give it time before
 * the status, the download panel and the loaded scene are checked. One test replaces the server
 * with a listener that never answers and restarts the server in finally, so later tests have it
 * again.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Title: the version check and its outcomes, the download button, quitting.</summary>
public class TitleTests
{
	const string Status = "/VersionCheck(Clone)/Status";

	[Fact]
	public void TitleClickWithTheLatestVersionLoadsTheLobby()
	{
		Play.Fresh();
		Play.Do("click /Canvas/TitlePanel", "wait 1");
		// Play.Fresh serves 1.00, which counts as current. The lobby then loads and an access log
		// request reaches the server.
		Assert.Equal("1.00", Play.Text("/VersionCheck(Clone)/NowVersion"));
		Assert.Equal("最新バージョンです。", Play.Text(Status));
		Play.Do("wait 4.5");
		Assert.Equal("lobbyBoardGame", Application.loadedLevelName);
		Assert.True(Play.Requested("sendlog?name=none&score=2&time=1&room=__ACCESS__&text=__ACCESS__"));
	}

	[Theory]
	[InlineData("-1", "現在メンテナンス中です。", false)]
	[InlineData("1.20", "最新バージョンではありません。", true)]
	[InlineData("1.000000", "バージョンの取得に失敗しました。もう一度お試し下さい。", false)] // 8 characters read as 0
	public void OtherServerVersionsStopAtTheTitle(string served, string status, bool downloadOffered)
	{
		Play.Fresh();
		Play.Serve(served);
		Play.Do("click /Canvas/TitlePanel", "wait 6");
		Assert.Equal(status, Play.Text(Status));
		// NonMatch, which holds the download button, is expected only for an outdated version.
		Assert.Equal(downloadOffered, (bool)Play.At("/VersionCheck(Clone)/NonMatch"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void AgainstAServerThatNeverAnswersTheCheckFailsAtItsTimeOut()
	{
		Play.Fresh();
		Play.StopWeb();
		var silent = new TcpListener(IPAddress.Loopback, Play.Port);   // takes connections, answers none
		silent.Start();
		var clock = Stopwatch.StartNew();
		try
		{
			// At 9 s the status is still empty, and by 11 s the failure message shows. The whole
			// run must stay within 20 s of real time.
			Play.Do("click /Canvas/TitlePanel", "wait 9");
			Assert.Equal("", Play.Text(Status) ?? "");
			Play.Do("wait 2");
			Assert.Equal("バージョンの取得に失敗しました。もう一度お試し下さい。", Play.Text(Status));
			Assert.InRange(clock.Elapsed.TotalSeconds, 0, 20);
		}
		finally { silent.Stop(); Play.StartWeb(); }
	}

	[Theory]
	[InlineData("https://downloads.example/dango/new/", true)]
	[InlineData("ftp://downloads.example/dango/", false)]
	public void DownloadOpensOnlyAWebAddress(string url, bool opened)
	{
		Play.Fresh();
		Play.Serve("2.00", url);
		// Version 2.00 brings up the download button. The engine records the addresses it opens,
		// and only the https one is expected there.
		Play.Do("click /Canvas/TitlePanel", "wait 1", "click /VersionCheck(Clone)/NonMatch/DownloadButton", "wait 0.1");
		Assert.Equal(opened, Engine.Opened.Contains(url));
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play.Fresh();
		// Command returns false for the quit click, and the engine records a quit request.
		Assert.False(Program.Command("click /Canvas/QuitButton", System.IO.TextWriter.Null));
		Assert.True(Engine.QuitRequested);
	}
}
