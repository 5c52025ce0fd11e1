using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The board scene: arriving in a room, practice games and their result, emotes, chat, recruiting, leaving.</summary>
public class BoardTests
{
	const string Ready = Play.Menu + "/readyButton(Clone)";
	const string Panel = "/Canvas/Players/List/PlayerPanel(Clone)";

	[Fact]
	public void ArrivingInARoomShowsTheOwnPanelTheRoomAndTheReadyBox()
	{
		Play.InRoom("とても長い名前のお部屋");
		Assert.Equal("1:ゲスト団子", Play.Text(Panel + "/Name"));
		Assert.Equal("待機中", Play.Text(Panel + "/Mode"));
		// The room name is cut to its first eight characters plus "...": the eleven-character name
		// keeps "とても長い名前の".
		Assert.Equal("とても長い名前の...", Play.Text("/Canvas/Room/RoomName"));
		Assert.Equal("1", Play.Text("/Canvas/Room/NowPlayers"));
		Assert.Equal("4", Play.Text("/Canvas/Room/MaxPlayers"));
		Assert.True(Play.At(Ready + "/ReadyButton"));
	}

	[Theory]
	[InlineData("EasyButton", BoardManager.enCPU_LEVEL.low)]
	[InlineData("NormalButton", BoardManager.enCPU_LEVEL.normal)]
	[InlineData("HardButton", BoardManager.enCPU_LEVEL.high)]
	public void PracticeAgainstThreeCpusRunsUntilAPlayerHasNoneOrFour(string button, BoardManager.enCPU_LEVEL level)
	{
		// The saved totals are written first and InRoom keeps that save, so the practice popup
		// starts from one easy and one normal win.
		Play.Saved(p => { p.easyWinTotal = 1; p.normalWinTotal = 1; });
		Play.InRoom(keepSave: true);
		Play.Do("click " + Ready + "/ReadyButton", "click " + Play.Menu + "/popupPracticeInfo(Clone)/" + button);
		Assert.Equal(level, GameManagers.BoardList.cpuLevel);
		// Starting a practice game closes the room, so nobody else can join while it runs.
		Assert.False(PhotonNetwork.room.open);
		var movers = Play.PlayToResult();
		var players = GameManagers.PlayerList.playerList_mst;
		Assert.True(Play.At(Play.Menu + "/resultGame(Clone)"));
		Assert.Equal(4, players.Count);
		Assert.Contains(players, p => p.colorsCount == 0 || p.colorsCount == 4);
		// Seats move in order from 0 in the first turn; a game may end before some seats come.
		var round = GameManagers.BoardList.roundMng.roundAdmin;
		// Once the round or turn counter has passed zero, every seat has moved; before that, only
		// seats 0 to move.now have moved. For example, round 0, turn 0 and move.now 1 give last =
		// 1.
		int last = round.round.now + round.trun.now > 0 ? players.Count - 1 : round.move.now;
		int me = players.FindIndex(p => p.name == "ゲスト団子");
		if (me <= last) Assert.Contains("ゲスト団子", movers);
		// Seat 0 always moves first, so a CPU has moved either when a later seat has moved or when
		// the own player is not in seat 0.
		if (last > 0 || me != 0) Assert.Contains(movers, m => m.StartsWith("練習CPU_"));
	}

	[Fact]
	public void TheResultRanksThePlayersCountsThePracticeAndOkReturnsToReady()
	{
		Play.InRoom();
		Play.Do("click " + Ready + "/ReadyButton", "click " + Play.Menu + "/popupPracticeInfo(Clone)/EasyButton");
		Play.PlayToResult();
		var rows = Play.At(Play.Menu + "/resultGame(Clone)/Rows").transform.Cast<Transform>().ToList();
		Assert.Equal(4, rows.Count);
		var ranks = rows.Select(r => int.Parse(r.Find("Rank").GetComponent<Text>().text)).ToList();
		var colors = rows.Select(r => int.Parse(r.Find("Colors").GetComponent<Text>().text)).ToList();
		Assert.Equal(1, ranks[0]);
		// Rows are expected in the ranking's order: equal colour counts share a rank, and the next
		// count takes the previous rank plus one, so colours 4, 2, 2, 0 give ranks 1, 2, 2, 3.
		for (int i = 1; i < 4; i++) Assert.Equal(colors[i] == colors[i - 1] ? ranks[i - 1] : ranks[i - 1] + 1, ranks[i]);
		Assert.Equal(1, SaveLoad.Data.playerInfo.easyPlayTotal);
		// A practice game raises easyPlayTotal but does not count as a battle.
		Assert.Equal(0, SaveLoad.Data.playerInfo.battleTotal);

		Play.Do("click " + Play.Menu + "/resultGame(Clone)/OkButton");
		Assert.Equal(ModeManager.enGAME_MODE.readyStay, GameManagers.Mode.GameMode);
		// After OK the player list holds only the own player again, and the room is reopened.
		Assert.Single(GameManagers.PlayerList.playerList_mst);
		Assert.False(Play.At(Play.Menu + "/resultGame(Clone)"));
		Assert.True(Play.At(Ready + "/ReadyButton"));
		Assert.True(PhotonNetwork.room.open);
	}

	[Fact]
	public void AnEmoteKeyShowsTheEmoteOnTheOwnIconOnceInItsInterval()
	{
		Play.InRoom();
		// The second key follows at once, inside the first emote's interval, so only Emote0
		// appears; after one second of waiting the W emote shows.
		Play.Do("key Alpha1", "key Alpha2");
		Assert.Equal("！", Play.Text(Panel + "/Icon/Emote0(Clone)/Text"));
		Assert.False(Play.At(Panel + "/Icon/Emote1(Clone)"));
		Play.Do("wait 1", "key W");
		Assert.Equal("わーい", Play.Text(Panel + "/Icon/Emote4(Clone)/Text"));
	}

	[Fact]
	public void ChatReturnOpensTypedTextIsLoggedAndSentAndAnEmptyReturnCloses()
	{
		Play.InRoom("ちゃっと部屋");
		var input = GameManagers.Chat.chatInputBox;
		Play.Do("key Return");
		Assert.True(input.interactable);
		Play.Do("type /GameAdmin/ChatSystem_Box/ChatInput こんにちは", "key Return");
		Assert.Equal("ゲスト団子> こんにちは", Play.Text("/GameAdmin/ChatSystem_Box/Log/ChatLine(Clone)/Text"));
		Assert.Equal("", input.text);
		Assert.Equal(1, SaveLoad.Data.playerInfo.sendChatTotal);
		// The chat request carries the room name and the text, both URL-encoded.
		Assert.True(Play.Requested("room=" + WebUtility.UrlEncode("ちゃっと部屋") + "&text=" + WebUtility.UrlEncode("こんにちは")));
		Play.Do("key Return");
		Assert.False(input.interactable);
	}

	[Fact]
	public void ChatKeysOnTheTitleAndInTheLobbyLogNoError()
	{
		// Debug writes its lines to Console.Error, so standard error is captured here; afterwards
		// it is set to TextWriter.Null, not to the earlier writer.
		var log = new System.IO.StringWriter();
		System.Console.SetError(log);
		try
		{
			Play.Fresh();
			Play.Do("key Return", "type /GameAdmin/ChatSystem_Box/ChatInput やあ", "key Return");
			Play.InLobby();
			Play.Do("key Return", "type /GameAdmin/ChatSystem_Box/ChatInput やあ", "key Return");
		}
		finally { System.Console.SetError(System.IO.TextWriter.Null); }
		Assert.DoesNotContain("Error: ", log.ToString());
	}

	[Fact]
	public void RecruitingOpensTheTweetAddressWithTheEscapedMessage()
	{
		Play.InRoom();
		Play.Do("click /Canvas/RecruitButton", "click " + Play.Menu + "/popupTwitterSendInfo(Clone)/TweetButton");
		const string Prefix = "http://twitter.com/intent/tweet?text=";
		var url = Engine.Opened.Single();
		Assert.StartsWith(Prefix, url);
		// The message is escaped in the URL, and decoding it gives back the full-width space at
		// its start.
		Assert.DoesNotContain(" ", url);
		Assert.Equal("　【#no35だんごおやじ】 遊び相手、募集中です！ ／ だんごおやじ - http://games.example/contents/dango/ #フリゲ展", WebUtility.UrlDecode(url.Substring(Prefix.Length)));
	}

	[Fact]
	public void LeavingTheRoomReturnsToTheLobbyConnectedAndTheRoomIsGone()
	{
		Play.InRoom();
		// The waits let the scene change and the stub's lobby join, which are queued for later
		// frames, run before the checks.
		Play.Do("click " + Ready + "/BackLobbyButton", "click " + Play.Menu + "/popupBackLobbyInfo(Clone)/ExitRoomButton", "wait 3", "wait 0.2");
		Assert.Equal("lobbyBoardGame", Application.loadedLevelName);
		Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		Assert.Null(PhotonNetwork.room);
		// The room is gone from the list because its only player left, and the stub removes empty
		// rooms.
		Assert.Empty(PhotonNetwork.GetRoomList());
		Assert.Equal("1/20", Play.Text(Play.Lobby + "/Count"));
	}

	[Fact]
	public void BoardStartWithSeveralPlayersFillsTheWholeBoard()
	{
		Play.InRoom();
		// Adds a CPU panel so the board starts with more than one player.
		GameManagers.PlayerList.AddPlayerPanel(-1, "CPU", PlayerListManager.enENTRANT.cpu);
		GameManagers.BoardList.BoardStart();
		Play.Do("wait 2");
		var tiles = GameManagers.BoardList.tileList;
		Assert.Equal(8, tiles.Count);
		Assert.All(tiles, row => Assert.All(row, t => Assert.True(t.tileTrans)));
		// Eight rows, every tile object present, and 80 tile objects under Tiles in all.
		Assert.Equal(80, Play.At("/Canvas/Board/Tiles").transform.childCount);
	}

	[Fact]
	public void SendReadyReachesReceiveReadyThroughTheRoom()
	{
		Play.InRoom();
		// In a room the stub runs the RPC on this client, so the own player's direction, depth and
		// ready text change straight away.
		GameManagers.BoardPhotonMng.SendReady(PhotonNetwork.player.ID, (int)PlayerListManager.enDIR.down, 2);
		var me = GameManagers.PlayerList.GetMyPlayerInfo();
		Assert.Equal(PlayerListManager.enDIR.down, me.dir);
		Assert.Equal(2, me.depth);
		Assert.Equal("OK", Play.Text(Panel + "/Ready/Text"));
	}

	[Fact]
	public void ScoresFollowTheDangoRulesAndEndTheGameAtNoneOrFour()
	{
		Play.InRoom();
		var players = GameManagers.PlayerList;
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.green));
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.mame1));       // takes the green first
		// After one green, mame1 takes that green back, so the green count is 0 and the colour
		// count is 3.
		Assert.Equal((0, 3), (players.playerList_mst[0].greenCount, players.playerList_mst[0].colorsCount));
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.yuki1));       // no white: a tri-colour goes
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.kuma1));
		// kuma1 also takes one tri-colour, so the count goes from 3 to 2 to 1, and the screen
		// announces the one that is left.
		Assert.Equal(1, players.playerList_mst[0].colorsCount);
		Assert.Contains("ゲスト団子さんの三色団子が残り 1つ です！", Play.Screen());
		foreach (var t in new[] { BoardManager.enBOARD_TYPE.pink, BoardManager.enBOARD_TYPE.white, BoardManager.enBOARD_TYPE.green })
			players.AddScore(t);
		Assert.True(players.IsGetColorsCheck());
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.getColors));
		// With pink, white and green collected, getColors spends the pink and raises the colour
		// count from 1 to 2.
		Assert.Equal((0, 2), (players.playerList_mst[0].pinkCount, players.playerList_mst[0].colorsCount));
		Assert.False(players.isGameEnd);
		// One kushi raises the count from 2 to 3, which does not end the game yet.
		Assert.False(players.AddScore(BoardManager.enBOARD_TYPE.kushi));
		Assert.True(players.AddScore(BoardManager.enBOARD_TYPE.kushi));        // four: the game ends
		Assert.True(players.isGameEnd);
	}
}
