/*
 * Checks the menu overlay from a fresh Title scene: the volume sliders and their persistence, the
 * window-size popup with its timed revert, credits, tips, closing, the screenshot key, and the
 * MenuManager and message APIs called directly. Persistence is tested by a restart, Play.Fresh
 * with keepSave, which reuses the same prefs folder. Direct API calls are mostly followed by a
 * wait of 0.1 s before the hierarchy is checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu every scene has: volume, window size, the widgets, the screenshot key.</summary>
public class MenuTests
{
	const string Panel = "/Canvas/Menu/MenuPanel";

	[Fact]
	public void VolumesChangeAreSavedOnCloseAndAppliedAfterARestart()
	{
		Play.Fresh();
		// The wait of 1.5 s lets the title settle before the menu opens. The SE value 0.8 is then
		// shown as 8.0, ten times the slider value with one decimal.
		Play.Do("wait 1.5", "click /Canvas/Menu/MenuButton", "slider " + Panel + "/VolumeWindow/SeSlider 0.8", "slider " + Panel + "/VolumeWindow/BgmSlider 0.3");
		Assert.Equal(0.8f, GameManagers.Value.VolumeSe);
		Assert.Equal(0.3f, GameManagers.Sound.ChangeBgmVolume);
		Assert.Equal("8.0", Play.Text(Panel + "/VolumeWindow/SeSlider/Value"));
		// A clip played after the change must pick up the new SE volume on its spawned player.
		GameManagers.Sound.PlayAudio_ready(new AudioClip("se", 1));
		Play.Do("wait 0.1");
		Assert.Equal(0.8f, Play.At("/GameAdmin/SoundManager/SePlayers/SePlayer(Clone)").GetComponent<AudioSource>().volume);
		// Closing the volume window is what saves the values, so it comes before the restart.
		Play.Do("click " + Panel + "/VolumeButton");

		Play.Fresh(keepSave: true);
		Assert.Equal(0.8f, GameManagers.Value.VolumeSe);
		Assert.Equal(0.3f, GameManagers.Value.VolumeBgm);
		// After the restart, the BGM slider, index 1, is restored from the saved value.
		Assert.Equal(0.3f, GameManagers.Sound.volumeBar.sliders2[1].slider.value);
	}

	[Fact]
	public void ASizeButtonChangesTheWindowAndTheCountdownRevertsIt()
	{
		const string Box = Play.Menu + "/popupResizeWindow(Clone)";
		Play.Fresh();
		// Size button index 2 sets the width to 1920.
		Play.Do("click /Canvas/Menu/MenuButton", "click " + Panel + "/WindowSizeButton", "click " + Box + "/SizeList", "click " + Box + "/Sizes/SizeButton(Clone)[2]");
		Assert.Equal(1920, Screen.width);
		// After 5 s the countdown reads 4. By 10.5 s in all, the width is back to 1280 and the
		// Changed panel is gone.
		Play.Do("wait 5");
		Assert.Equal("4", Play.Text(Box + "/Changed/LifeTime"));
		Play.Do("wait 5.5");
		Assert.Equal(1280, Screen.width);
		Assert.False(Play.At(Box + "/Changed"));

		// Choosing a size and then pressing Cancel leaves the width at 1280 at once.
		Play.Do("click " + Box + "/Sizes/SizeButton(Clone)", "click " + Box + "/Changed/Cancel");
		Assert.Equal(1280, Screen.width);
	}

	[Fact]
	public void PulldownSwitchTipsAndCloseBehaveAsMenuWidgets()
	{
		Play.Fresh();
		Play.Do("click /Canvas/Menu/MenuButton");
		Assert.True(Play.At(Panel));

		// Credits toggles. The first click shows the rows and relabels the button to close; the
		// second hides the rows and restores the label. Text returns null once no active object is
		// there.
		Play.Do("click " + Panel + "/Credits");
		Assert.Equal("団子ゲーム", Play.Text(Panel + "/CreditRows/Credit(Clone)/Text"));
		Assert.Equal("閉じる", Play.Text(Panel + "/Credits/Text"));
		Play.Do("click " + Panel + "/Credits");
		Assert.Null(Play.Text(Panel + "/CreditRows/Credit(Clone)/Text"));
		Assert.Equal("クレジット", Play.Text(Panel + "/Credits/Text"));

		// Hovering Help shows a tip, and hovering another control removes it.
		Play.Do("hover " + Panel + "/Help");
		Assert.Equal("メニューからは音量と画面サイズを変えられます。", Play.Text(Panel + "/TipsArea/Tip(Clone)/Text"));
		Play.Do("hover " + Panel + "/VolumeButton");
		Assert.False(Play.At(Panel + "/TipsArea/Tip(Clone)"));

		Play.Do("click " + Panel + "/WindowSizeButton", "click " + Play.Menu + "/popupResizeWindow(Clone)/CloseButton");
		Assert.False(Play.At(Play.Menu + "/popupResizeWindow(Clone)"));

		Play.Do("click /Canvas/Menu/MenuButton");
		Assert.False(Play.At(Panel));
	}

	[Fact]
	public void F12WritesTheScreenshot()
	{
		Play.Fresh();
		// The file is deleted first so the bytes read can only come from this key press; only the
		// first four bytes are compared.
		File.Delete("screenshot.png");
		Play.Do("key F12");
		var png = File.ReadAllBytes("screenshot.png");
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
	}

	[Fact]
	public void BoxesOpenedOnlyOnceRefuseASecondAndDeleteBoxClosesEveryOneOfItsType()
	{
		Play.Fresh();
		var menu = GameManagers.menu;
		// With the once flag set, AddBox returns a box the first time and null while that box is
		// open. Without the flag, a second box of the same type is allowed, which gives two.
		Assert.True(menu.AddBox(MenuManager.enMenu.popupResizeWindow, true));
		Assert.Null(menu.AddBox(MenuManager.enMenu.popupResizeWindow, true));
		menu.AddBox(MenuManager.enMenu.popupResizeWindow);
		Play.Do("wait 0.1");
		Assert.Equal(2, menu.GetMenuCount(MenuManager.enMenu.popupResizeWindow));
		// DeleteBox removes every box of that type.
		menu.DeleteBox(MenuManager.enMenu.popupResizeWindow);
		Play.Do("wait 0.1");
		Assert.False(Play.At(Play.Menu + "/popupResizeWindow(Clone)"));
		Assert.Equal(0, menu.GetMenuCount(MenuManager.enMenu.popupResizeWindow));

		menu.AddBox(MenuManager.enMenu.popupResizeWindow, true);
		// DeleteBoxis empties the menu root. After SwitchBox(false, 0), a once-only box is
		// accepted again.
		menu.DeleteBoxis();
		Play.Do("wait 0.1");
		Assert.Equal(0, Play.At(Play.Menu).transform.childCount);
		menu.SwitchBox(false, 0);
		Assert.True(menu.AddBox(MenuManager.enMenu.popupResizeWindow, true));
	}

	[Fact]
	public void MessagesStopAtTheRowLimitAndLeaveAfterTheirLifeTime()
	{
		Play.Fresh();
		// Six messages with lifetimes of 1 to 6 s. Only five fit in the row, so the sixth is not
		// shown.
		for (int i = 0; i < 6; i++) GameManagers.menu.Message.AddMessage("お知らせ" + i, PopMessageManager.enICON_MESSAGE.question, 1f + i);
		Play.Do("wait 0.1");
		Assert.Equal(5, Play.At("/Canvas/Messages").transform.childCount);
		Assert.Equal("？", Play.Text("/Canvas/Messages/Message(Clone)/IconText"));
		Assert.DoesNotContain("お知らせ5", Play.Screen());
		// At 2.2 s in all, the messages with 1 s and 2 s lifetimes have left, so three remain.
		Play.Do("wait 2.1");
		Assert.Equal(3, Play.At("/Canvas/Messages").transform.childCount);
	}

	[Fact]
	public void AFullMessageRowSetToDropTheOldestDropsItWithItsRow()
	{
		Play.Fresh();
		var messages = GameManagers.menu.Message;
		// With queue_del, a full row drops its oldest message for the new one: message 0 goes and
		// message 5 shows.
		messages.gridParts.maxAct = GridAdmin.enMAX_ACT.queue_del;
		for (int i = 0; i < 6; i++) messages.AddMessage("お知らせ" + i);
		Play.Do("wait 0.1");
		Assert.Equal(5, Play.At("/Canvas/Messages").transform.childCount);
		Assert.DoesNotContain("お知らせ0", Play.Screen());
		Assert.Contains("お知らせ5", Play.Screen());
	}
}
