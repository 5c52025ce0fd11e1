// The scenes and prefabs the scripts expect, built in code: each builder stands for a scene asset.
// Art and sound are blank placeholders (named sprites, silent clips).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	/// <summary>Where SendLog posts (the start command serves it on this machine through HTTP_PROXY).</summary>
	public static string SendLogUrl = "http://logs.example/sendlog";
	/// <summary>The version this build carries; stubs/web serves the same in do_ver.txt.</summary>
	public static float Version = 1.0f;

	public static void Register()
	{
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("lobbyBoardGame", Lobby);
		Engine.RegisterScene("mainBoardGame", Board);
	}

	/// <summary>Sets an inspector field, private [SerializeField] ones included.</summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>A menu box prefab: BoxAdmin, a title, a close button that closes it through MenuManager.</summary>
	static GameObject Box(string name, string title = null, bool closeButton = true)
	{
		var box = Prefab(name);
		var admin = box.AddComponent<BoxAdmin>();
		if (title != null) Text("Title", box, title);
		if (closeButton) Button("CloseButton", box, admin, "AnimeChange_fadeout", null, "閉じる");
		return box;
	}

	static GridAdmin.stGRID_PARTS Grid(GameObject prefab, GameObject contents, int max = 20)
	{
		return new GridAdmin.stGRID_PARTS { prefab = prefab, contents = contents, maxCount = max, maxAct = GridAdmin.enMAX_ACT.stop, shiftPivot = new Vector2(0, 1) };
	}

	/// <summary>What every scene holds: /GameAdmin and its managers, the fade camera, the menu widgets.</summary>
	static Transform Common(GameObject canvas, bool moveLobbyButton)
	{
		var admin = Go("GameAdmin", (Transform)null);
		admin.AddComponent<GameAdmin>();
		var managers = admin.AddComponent<GameManagers>();
		Go("InputManager", admin).AddComponent<InputManager>();

		// Sound: the BGM source, one-shot SE players made from a prefab (its SoundChanger sets the SE volume).
		var soundGo = Go("SoundManager", admin);
		var sound = soundGo.AddComponent<SoundManager>();
		soundGo.AddComponent<AudioSource>().clip = Clip("bgm");
		var sePlayer = Prefab("SePlayer");
		sePlayer.AddComponent<AudioSource>();
		sePlayer.AddComponent<SePlayer>();
		sePlayer.AddComponent<SoundChanger>();
		sound.sePlayerPrefab = sePlayer;
		sound.sePlayerContents = Go("SePlayers", soundGo).transform;
		sound.SeObjectsParent = new[] { sound.sePlayerContents.gameObject };

		Go("SceneManager", admin).AddComponent<SceneManager>();

		// Menu boxes, one prefab per MenuManager.enMenu value, in that order.
		var menuGo = Go("MenuManager", admin);
		var menu = menuGo.AddComponent<MenuManager>();
		menu.defaultPrefab = -1;
		menu.objBox = new GameObject[20];
		for (int i = 0; i < menu.objBox.Length; i++) menu.objBox[i] = Box(((MenuManager.enMenu)i).ToString());
		menu.objBox[(int)MenuManager.enMenu.popupResizeWindow] = ResizeBox();
		var row = Prefab("Message");
		var info = row.AddComponent<PopMsgInfo>();
		info.messageIconImg = Add<Image>("Icon", row);
		info.messageIconTxt = Text("IconText", row);
		info.messageTxt = Text("Text", row);
		info.watchImg = Add<Image>("Watch", row);
		var messages = Go("Messages", canvas.transform);
		menu.Message = messages.AddComponent<PopMessageManager>();
		menu.Message.gridParts = Grid(row, messages, 5);

		var value = Go("ValueManager", admin);
		value.AddComponent<ValueManager>().versionNow = Version;
		value.AddComponent<ModeManager>();
		value.AddComponent<MoveManager>();

		// The fade overlay that SceneManager.SceneChange_fadeout uses (kept across scenes).
		var fade = Go("FadeCamera", (Transform)null);
		fade.AddComponent<Camera>();
		var fader = fade.AddComponent<FadeCamera>();
		fader.targetRender = Go("FadePlane", fade).AddComponent<MeshRenderer>();
		Go("fadein effect", fade).AddComponent<MeshRenderer>();

		MenuWidgets(canvas, menu, sound, moveLobbyButton);
		return admin.transform;
	}

	/// <summary>The menu: pulldown, volume window, window size, tips, a switch button, a pack, screenshot key.</summary>
	static void MenuWidgets(GameObject canvas, MenuManager menu, SoundManager sound, bool moveLobbyButton)
	{
		var bar = Go("Menu", canvas.transform);
		Add<ScreenShot>("ScreenShot", bar);
		var panel = Go("MenuPanel", bar, false);
		var pull = Add<PulldownPanel>("MenuButton", bar);
		Text("Text", pull.gameObject, "メニュー");
		pull.gameObject.AddComponent<MenuSound>();
		pull.pulldownParts.switchTrans = panel;

		// Volume: SE, BGM and master sliders; the switch opens and closes the window and saves.
		var window = Go("VolumeWindow", panel);
		window.AddComponent<Animator>();
		var volume = window.AddComponent<VolumeBar>();
		volume.isMoveLobbyButton = moveLobbyButton;
		volume.moveLobbyButton = Go("MoveLobbyButton", window).transform;
		volume.sliders2 = new VolumeBar.stSLIDER[3];
		string[] names = { "SeSlider", "BgmSlider", "MasterSlider" };
		for (int i = 0; i < 3; i++)
		{
			var slider = Add<Slider>(names[i], window);
			slider.onValueChanged.AddPersistent(volume, "ChangeVolume", i);
			volume.sliders2[i] = new VolumeBar.stSLIDER { slider = slider, value = Text("Value", slider.gameObject) };
		}
		sound.volumeBar = volume;
		var volumeButton = Go("VolumeButton", panel);
		var volumeSwitch = volumeButton.AddComponent<VolumeSwitch>();
		volumeButton.AddComponent<Button>().onClick.AddPersistent(volumeSwitch, "switchVolumeBox", window);
		Text("Text", volumeButton, "音量");

		var resize = Go("WindowSizeButton", panel);
		var opener = resize.AddComponent<ScreenResizeWindow>();
		resize.AddComponent<Button>().onClick.AddPersistent(opener, "GP_OpenScreenResizeWindow");
		Text("Text", resize, "画面サイズ");

		var tipsRow = Prefab("Tip");
		var tip = tipsRow.AddComponent<TipsTask>();
		tip.messageTxt = Text("Message", tipsRow);
		tip.drawTxt = Text("Text", tipsRow);
		var tips = Add<TipsMessage>("Help", panel);
		Text("Text", tips.gameObject, "？");
		tips.tipsMessage = "メニューからは音量と画面サイズを変えられます。";
		tips.gridParts = Grid(tipsRow, Go("TipsArea", panel));

		var switchRow = Prefab("Credit");
		Text("Text", switchRow, "団子ゲーム");
		var switchButton = Add<SwitchButton>("Credits", panel);
		switchButton.drawTxt = Text("Text", switchButton.gameObject, "クレジット");
		switchButton.gridParts = Grid(switchRow, Go("CreditRows", panel), 1);
		switchButton.gameObject.AddComponent<Button>().onClick.AddPersistent(switchButton, "GP_SwitchMenu");

		var pack = Add<packSwitch>("Pack", panel);
		pack.anime = pack.gameObject.AddComponent<Animator>();
		pack.packType = packSwitch.enPACK_TYPE.onClick;
	}

	/// <summary>Box 19: window sizes, with the countdown that reverts a change.</summary>
	static GameObject ResizeBox()
	{
		var box = Box("popupResizeWindow", "画面サイズ");
		var resize = box.AddComponent<ScreenResize>();
		resize.screenSize = new[] { new Vector2(960, 540), new Vector2(1280, 720), new Vector2(1920, 1080) };
		var sizeButton = Prefab("SizeButton");
		sizeButton.AddComponent<Button>();
		Text("Text", sizeButton);
		var list = Go("SizeList", box);
		var menuPanel = Go("Sizes", box);
		list.AddComponent<PulldownPanel>().pulldownParts.switchTrans = menuPanel;
		Text("Text", list, "サイズを選ぶ");
		var changed = Go("Changed", box);
		Text("Message", changed, "この画面サイズでよろしいですか？");
		Button("Cancel", changed, resize, "CanselScreen", null, "元に戻す");
		Set(resize, "menuPanel", menuPanel.transform);
		Set(resize, "buttonPrefab", sizeButton);
		Set(resize, "drawNowSize", Text("NowSize", box));
		Set(resize, "changedMessagePanel", changed);
		Set(resize, "drawLifeTime", Text("LifeTime", changed));
		return box;
	}

	// ---- Title ---------------------------------------------------------------------------------

	static void Title()
	{
		var canvas = Go("Canvas", (Transform)null);
		Common(canvas, false);

		var check = Prefab("VersionCheck");
		var version = check.AddComponent<VersionCheck>();
		version.verNowText = Text("NowVersion", check);
		version.verMostText = Text("LatestVersion", check);
		version.verStatus = Text("Status", check);
		version.nonMatchMessage = Go("NonMatch", check, false);
		Text("Message", version.nonMatchMessage, "新しいバージョンをダウンロードして下さい。");
		Button("DownloadButton", version.nonMatchMessage, version, "GP_OpenDownloadUrl", null, "ダウンロード");
		Button("QuitButton", version.nonMatchMessage, version, "GP_ExitGame", null, "終了");

		var panel = Go("TitlePanel", canvas.transform);
		var title = panel.AddComponent<TitleMain>();
		title.verCheckParts.prefab = check;
		title.clickSe = Clip("click");
		panel.AddComponent<SendLog>().url = SendLogUrl;
		Text("Text", panel, "クリックしてスタート");
		Button("QuitButton", canvas, title, "GP_ExitGame", null, "ゲーム終了");
	}
}

