/*
 * Drives the lobby scene through Play's helpers and checks the connection, the room list, room
 * creation, the way back to the title and the profile screens. Each test starts from Play.InLobby,
 * sends typed commands with Play.Do, and then checks objects found by path, Photon state, or the
 * save reread with SaveLoad.Load. Tests that need earlier progress call Play.Saved first and then
 * InLobby with keepSave. Without keepSave, Play.Fresh points UNITY_PREFS_DIR at a new folder,
 * which would drop that save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Lobby: connecting and the room list, creating and joining rooms, back to the title, and the profile screens.</summary>
public class LobbyTests
{
	/// <summary>
	/// Root of the profile panel; the paths for the name field, icons, achievements, statistics and
	/// tutorial are all built from it.
	/// </summary>
	const string Profile = "/Canvas/Profile";

	[Fact]
	public void ConnectingListsTheCreateRowAndTheCountAndRefreshRebuildsIt()
	{
		Play.InLobby();
		Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		Assert.Equal("1/20", Play.Text(Play.Lobby + "/Count"));
		// Holds the current create row so the test can later see it destroyed. A destroyed Unity
		// object converts to false, which Assert.False relies on.
		var row = Play.At(Play.Create);
		// Before a refresh, the test expects the room list to hold the create row and nothing
		// else.
		Assert.Equal(new[] { "CreateRoom(Clone)" }, Play.At(Play.Lobby + "/Rooms").transform.Cast<Transform>().Select(t => t.name));
		Play.Do("click " + Play.Lobby + "/RefreshButton");
		// Refresh rebuilt the list: the old row is gone and a new create row is in its place.
		Assert.False(row);
		Assert.True(Play.At(Play.Create));
	}

	[Fact]
	public void CreatingARoomLoadsTheBoardWithItsNameAndTheTypedOptions()
	{
		Play.InLobby();
		var screen = new StringWriter();
		// The options are typed into the create row's fields before creating. The Japanese name
		// checks that a non-ASCII room name reaches the room unchanged.
		Play.Do("type " + Play.Create + "/Players 2", "type " + Play.Create + "/Dangos 2", "type " + Play.Create + "/AddDangos 5", "type " + Play.Create + "/RoomNameInput おだんご部屋");
		// Typing at a path that has no InputField still returns true, but it prints an error to
		// the given writer, which the next line checks.
		Assert.True(Program.Command("type " + Play.Create + "/CreateButton 5", screen));
		Assert.Equal("no InputField at " + Play.Create + "/CreateButton", screen.ToString().Trim());
		// The wait of 3 s gives the board scene time to load before it is inspected.
		Play.Do("click " + Play.Create + "/CreateButton", "wait 3");
		Assert.Equal("mainBoardGame", Application.loadedLevelName);
		Assert.Equal("おだんご部屋", PhotonNetwork.room.name);
		Assert.Equal("2", Play.Text("/Canvas/Room/MaxPlayers"));
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Equal("2", Play.Text("/Canvas/Players/List/PlayerPanel(Clone)/Colors/Value"));
		// The AddDangos value of 5 typed above arrives in the player list as addDangosWithTurn.
		Assert.Equal(5, GameManagers.PlayerList.addDangosWithTurn);
		Assert.Equal(8, GameManagers.PlayerList.addEnemysWithTurn);
	}

	[Fact]
	public void ASecondLobbyVisitHasOneManagerAndADoubleClickOnCreateMakesTheRoomWithNoFailure()
	{
		Play.InLobby();
		// Goes back to the title and clicks it to enter the lobby again; the wait of 6 s covers
		// the version check and the load. The next line expects one PhotonManager after this
		// second visit.
		Play.Do("click /Canvas/Lobby/BackTitleButton", "wait 1", "click /Canvas/TitlePanel", "wait 6");
		Assert.Single(Engine.AllBehaviours(true).OfType<PhotonManager>());
		// Two clicks with no wait between them. The test expects no room-creation failure message
		// and a room that has exactly one player.
		Play.Do("click " + Play.Create + "/CreateButton", "click " + Play.Create + "/CreateButton");
		Assert.DoesNotContain("部屋の作成に失敗しました。", Play.Screen());
		Play.Do("wait 3");
		Assert.Equal("mainBoardGame", Application.loadedLevelName);
		Assert.Equal("1", Play.Text("/Canvas/Room/NowPlayers"));
	}

	[Fact]
	public void AFailedJoinShowsTheRetryPanelWhichKeepsTrying()
	{
		Play.InLobby();
		// JoinRoom is called directly with a name no room has in this fresh session, so the join
		// is expected to fail.
		var photon = (PhotonManager)Object.FindObjectOfType(typeof(PhotonManager));
		Assert.True(photon.JoinRoom("だれもいない部屋"));
		Play.Do("wait 0.2");
		// After 0.2 s, one retry entry names the room.
		Assert.Equal("だれもいない部屋", Play.Text("/Canvas/Lobby/JoinError/OrderJoinRoom(Clone)/RoomName"));
		Play.Do("wait 4");
		// After 4.2 s in all, the Time text reads 4 秒. There is still a single entry and the lobby
		// scene is still loaded.
		Assert.Equal("4 秒", Play.Text("/Canvas/Lobby/JoinError/OrderJoinRoom(Clone)/Time"));
		Assert.Equal(1, Play.At("/Canvas/Lobby/JoinError").transform.childCount);
		Assert.Equal("lobbyBoardGame", Application.loadedLevelName);
	}

	[Fact]
	public void BackToTitleDisconnectsAndLoadsTheTitle()
	{
		Play.InLobby();
		// A single click with no wait is enough for both the scene change and the disconnect to be
		// seen.
		Play.Do("click /Canvas/Lobby/BackTitleButton");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
	}

	[Fact]
	public void ANameCommitsOnASecondClickOrOnLeavingTheFieldIsSavedAndBecomesThePhotonName()
	{
		const string Name = Profile + "/Name/NameInput";
		Play.InLobby();
		Assert.Equal("ゲスト団子", Play.Text(Name));
		// The first click focuses the field and the type sets the text. The second click on the
		// same field commits, and reloading the save shows it was written.
		Play.Do("click " + Name, "type " + Name + " きなこ", "click " + Name);
		SaveLoad.Load();
		Assert.Equal("きなこ", SaveLoad.Data.playerInfo.name);
		// This time the commit comes from clicking another control, the tutorial button, instead
		// of the field itself.
		Play.Do("click " + Name, "type " + Name + " ごま", "click " + Profile + "/TutorialButton");
		// Restarts on the same save folder to check that the name was kept. Creating a room then
		// checks that it became the Photon player name.
		Play.InLobby(keepSave: true);
		Assert.Equal("ごま", Play.Text(Name));
		Play.Do("click " + Play.Create + "/CreateButton");
		Assert.Equal("ごま", PhotonNetwork.playerName);
	}

	[Fact]
	public void AnIconChosenIsSavedAndShown()
	{
		// A battleTotal of 1 opens icon 1 (see the next test), so that icon can be chosen.
		Play.Saved(p => p.battleTotal = 1);
		Play.InLobby(keepSave: true);
		// Index 1 picks the second icon clone. The test expects sprite icon1 and a saved iconId of
		// 1.
		Play.Do("click " + Profile + "/IconList/Icons/Icon(Clone)[1]");
		Assert.Equal("icon1", Play.At(Profile + "/IconList/MyIcon").GetComponent<Image>().sprite.name);
		SaveLoad.Load();
		Assert.Equal(1, SaveLoad.Data.playerInfo.iconId);
	}

	[Fact]
	public void ACounterPastItsThresholdUnlocksTheIconAndTheTableShowsWhatIsLocked()
	{
		Play.Saved(p => p.battleTotal = 1);
		Play.InLobby(keepSave: true);
		SaveLoad.Load();
		// With battleTotal 1, only the first two icons are open and an unlock message is shown.
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, SaveLoad.Data.playerInfo.openedIcon);
		Assert.Contains("実績解除：初対戦", Play.Screen());
		var cells = Play.At(Profile + "/Achievements/Cells").transform;
		// An open cell is drawn at alpha 1 and a locked one at 0.3. Cell 1 was just unlocked; cell
		// 2 is still locked.
		Assert.Equal(1f, cells.GetChild(1).GetChild(0).GetComponent<Image>().color.a);
		Assert.Equal(0.3f, cells.GetChild(2).GetChild(0).GetComponent<Image>().color.a);
		// A locked cell shows ??? as its title but still shows its condition; the unlocked cell
		// shows its real title.
		Play.Do("click " + Profile + "/Achievements/Cells/Cell(Clone)[2]");
		Assert.Equal("???", Play.Text(Profile + "/Achievements/ConditionTitle"));
		Assert.Equal("対戦で1回勝つ", Play.Text(Profile + "/Achievements/Condition"));
		Play.Do("click " + Profile + "/Achievements/Cells/Cell(Clone)[1]");
		Assert.Equal("初対戦", Play.Text(Profile + "/Achievements/ConditionTitle"));
	}

	[Fact]
	public void TheLastIconUnlocksOnceEveryOtherIsOpen()
	{
		// Seven of the eight icons are open in the save, and loading the lobby is expected to open
		// the eighth.
		Play.Saved(p => p.openedIcon = new[] { 1, 1, 1, 1, 1, 1, 1, 0 });
		Play.InLobby(keepSave: true);
		SaveLoad.Load();
		Assert.Equal(1, SaveLoad.Data.playerInfo.openedIcon[7]);
	}

	[Fact]
	public void StatisticsShowTheSavedCounters()
	{
		// 10 over 4 gives 2.5, shown as 2.50 with two decimals.
		Play.Saved(p => { p.battleTotal = 5; p.winTotal = 2; p.selectedHandTotal = 4; p.selectedTimeTotal = 10; });
		Play.InLobby(keepSave: true);
		Assert.Equal("5", Play.Text(Profile + "/Statistics/battleTotalTxt"));
		Assert.Equal("2", Play.Text(Profile + "/Statistics/winTotalTxt"));
		Assert.Equal("2.50", Play.Text(Profile + "/Statistics/selectedTimeTotalTxt"));
	}

	[Fact]
	public void TutorialPagesChangeWithTheButtons()
	{
		Play.InLobby();
		Assert.Equal("01.概要", Play.Text(Profile + "/Tutorial/Title"));
		// The tutorial opens on page 1, and its button's animator has isCloseUp set.
		Assert.True(Play.At(Profile + "/TutorialButton").GetComponent<Animator>().GetBool("isCloseUp"));
		Play.Do("click " + Profile + "/Tutorial/Page3");
		Assert.Equal("03.ゲーム画面", Play.Text(Profile + "/Tutorial/Title"));
		Assert.Equal("tutorial3", Play.At(Profile + "/Tutorial/Page").GetComponent<Image>().sprite.name);
		// Page7 is titled with the credits instead of a numbered heading.
		Play.Do("click " + Profile + "/Tutorial/Page7");
		Assert.Equal("クレジット", Play.Text(Profile + "/Tutorial/Title"));
	}
}
