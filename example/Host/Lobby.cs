// The lobby scene: Photon connection and room list, room creation, the join retry panel, back to
// the title, and the profile screens (name, icon, achievements, statistics, tutorial).
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// Sets the size of the icon sprite arrays in this scene and on the board, and the cell limit
	/// of the achievement grid.
	/// </summary>
	public const int IconCount = 8;

	/// <summary>
	/// The Common flag is false here, so the volume window's isMoveLobbyButton is false in the
	/// lobby.
	/// </summary>
	static void Lobby()
	{
		var canvas = Go("Canvas", (Transform)null);
		var admin = Common(canvas, false);
		var lobby = Go("Lobby", canvas);
		Button("BackTitleButton", lobby, lobby.AddComponent<BackTitle>(), "GP_BackTitle", null, "タイトルへ");

		// PhotonManager is a scene object at the place RPCTest names, so each lobby has one (its
		// Awake keeps only a root parent across scenes); the parents of its packages are scene objects.
		var photonGo = Go("photonManager", Go("NetworkManager", admin));
		// The PhotonView is added before PhotonManager on the same object.
		photonGo.AddComponent<PhotonView>();
		var photon = photonGo.AddComponent<PhotonManager>();
		photon.isStartingConnection = true;
		// Each package holds a prefab, a parent and a start flag. The status window and the lobby
		// panel have the flag set; the join retry panel and the two error notices do not. The two
		// notices have a null parent.
		photon.drawPhotonStatus = Package(StatusWindow(), Go("StatusArea", lobby).transform, true);
		photon.lobbyPackage = Package(LobbyPanel(), lobby.transform, true);
		photon.errorJoinRoom = Package(JoinRetryPanel(), Go("JoinError", lobby).transform, false);
		photon.errorCreateRoom = Package(Notice("CreateRoomError", "部屋の作成に失敗しました。"), null, false);
		photon.errorMaxCcu = Package(Notice("MaxCcuError", "接続人数が上限に達しています。"), null, false);

		Profile(Go("Profile", canvas));
	}

	/// <summary>
	/// Only packs its three arguments into stTEXT_OBJECTS.
	/// </summary>
	static PhotonManager.stTEXT_OBJECTS Package(GameObject prefab, Transform parent, bool atStart)
	{
		return new PhotonManager.stTEXT_OBJECTS { isStartingInstantiate = atStart, photonStatusPrefab = prefab, inParentWithPhotonStatus = parent };
	}

	/// <summary>
	/// A prefab with the given message and a CloseBox component.
	/// </summary>
	static GameObject Notice(string name, string message)
	{
		var notice = Prefab(name);
		Text("Text", notice, message);
		notice.AddComponent<CloseBox>();
		return notice;
	}

	static GameObject StatusWindow()
	{
		var window = Prefab("PhotonStatus");
		var status = window.AddComponent<photonStatus>();
		// PhotonStatus stores the GameObjects that hold these Texts, not the Texts themselves.
		status.drawTexts.netStatus = Text("NetStatus", window).gameObject;
		status.drawTexts.roomName = Text("RoomName", window).gameObject;
		status.drawTexts.maxHuman = Text("MaxPlayers", window).gameObject;
		status.drawTexts.nowHuman = Text("NowPlayers", window).gameObject;
		status.drawTexts.player1Name = Text("Player1", window).gameObject;
		status.drawTexts.player2Name = Text("Player2", window).gameObject;
		return window;
	}

	/// <summary>A cell of a room row: a child Text tagged text_ui.</summary>
	static Transform Cell(string name, GameObject row)
	{
		var cell = Go(name, row);
		// The tag is set on the child Text's object, not on the cell.
		Text("Text", cell).gameObject.tag = "text_ui";
		return cell.transform;
	}

	static GameObject LobbyPanel()
	{
		var panel = Prefab("LobbyPanel");
		var lobby = panel.AddComponent<LobbyPhoton>();
		// lobbyObject and layoutMain both refer to the panel itself.
		lobby.lobbyObject = panel;
		lobby.layoutMain = panel;
		lobby.putRooms = Go("Rooms", panel).transform;
		Text("CountLabel", panel, "接続人数");
		lobby.lobbyCount = Text("Count", panel);
		lobby.lobbyUpdateSe = Clip("lobbyUpdate");
		Button("RefreshButton", panel, lobby, "GP_UpdateLobby", null, "更新");

		var row = Prefab("Room");
		var room = row.AddComponent<RoomSet>();
		room.roomNameObj = Cell("RoomName", row);
		room.playerCountObj = Cell("PlayerCount", row);
		room.roomStatusObj = Cell("RoomStatus", row);
		room.inRoomObj = Go("InRoom", row).transform;
		// An empty label still creates a "Text" child, holding "". The button is tagged button_ui.
		var join = Button("Button", room.inRoomObj.gameObject, room, "PushInRoom", null, "");
		join.gameObject.tag = "button_ui";
		lobby.roomPrefab = row;

		var create = Prefab("CreateRoom");
		var creator = create.AddComponent<RoomSet>();
		// Turns off isDefaultDrawRoomInfo on the creation form, unlike the room rows.
		creator.isDefaultDrawRoomInfo = false;
		creator.inputBox = Input("RoomNameInput", create);
		// Default option values are given as text and read back through each option's Text.
		creator.lobbyOption.ninzuuText = Option("Players", create, "4");
		creator.lobbyOption.dangoCountText = Option("Dangos", create, "3");
		creator.lobbyOption.addDangosText = Option("AddDangos", create, "18");
		creator.lobbyOption.addEnemysText = Option("AddEnemys", create, "8");
		creator.lobbyOption.prefabInitRoom = Prefab("CreateRoomInit");
		creator.lobbyOption.prefabInitRoom.AddComponent<CreateRoomInit>();
		Button("CreateButton", create, creator, "PushCreateRoom", null, "部屋を作る");
		lobby.createRoomPrefab = create;
		return panel;
	}

	/// <summary>A room option the user types: an InputField showing its text in the Text that RoomSet reads.</summary>
	static Text Option(string name, GameObject row, string value)
	{
		var shown = Text(name, row);
		var field = shown.gameObject.AddComponent<InputField>();
		// textComponent is set before text, so the initial value already shows in the Text that
		// RoomSet reads.
		field.textComponent = shown;
		field.text = value;
		return shown;
	}

	static GameObject JoinRetryPanel()
	{
		var panel = Prefab("OrderJoinRoom");
		var order = panel.AddComponent<OrderjoinRoom>();
		Text("Message", panel, "入室を待っています");
		order.orderRoomNameTxt = Text("RoomName", panel);
		order.orderTimeTxt = Text("Time", panel);
		return panel;
	}

	/// <summary>Name, icon, achievements, statistics and the tutorial pages.</summary>
	static void Profile(GameObject profile)
	{
		// This single sprite array is shared by the IconList below.
		var sprites = new Sprite[IconCount];
		for (int i = 0; i < IconCount; i++) sprites[i] = Sprite("icon" + i);

		// CheckNewIcon first: it sizes the saved unlock array that the others read.
		var check = Add<CheckNewIcon>("CheckNewIcon", profile);
		check.getNewIconSe = Clip("getNewIcon");

		// The name field handles its own clicks and deselection; it starts not interactable, as
		// NameChange leaves it after each commit.
		var nameInput = Input("NameInput", Go("Name", profile));
		nameInput.interactable = false;
		nameInput.gameObject.AddComponent<NameChange>().inputName = nameInput;

		var icons = Add<IconList>("IconList", profile);
		icons.iconSprite = sprites;
		icons.iconMasterImg = Add<Image>("MyIcon", icons.gameObject);
		var iconButton = Prefab("Icon");
		var task = iconButton.AddComponent<IconTask>();
		task.iconObject = Add<Image>("Image", iconButton).gameObject;
		task.changedIconSe = Clip("changedIcon");
		iconButton.AddComponent<Button>().onClick.AddPersistent(task, "GP_ChangeIcon");
		icons.iconParts.prefab = iconButton;
		// Icon buttons are copied from the prefab, each with an IconTask whose click calls
		// GP_ChangeIcon.
		icons.iconParts.contents = Go("Icons", icons.gameObject);
		check.iconList = icons;

		var table = Add<ResultPlayed>("Achievements", profile);
		table.iconList = icons;
		table.iconNameTxt = Text("IconName", table.gameObject);
		table.iconMessageTxt = Text("IconMessage", table.gameObject);
		table.iconJoukenTitleTxt = Text("ConditionTitle", table.gameObject);
		table.iconJoukenMainTxt = Text("Condition", table.gameObject);
		var cell = Prefab("Cell");
		Add<Image>("Image", cell);
		var cellTask = cell.AddComponent<IconTableTask>();
		cell.AddComponent<Button>().onClick.AddPersistent(cellTask, "GE_UpdateIconInfo");
		// The grid allows IconCount cells, one per icon.
		table.gridParts = Grid(cell, Go("Cells", table.gameObject), IconCount);

		var stats = Add<BattleStatus>("Statistics", profile);
		// Copying the value into an object and assigning it back keeps every reflected SetValue
		// even when stSTATUS_TEXTS is a struct. Each public field gets a Text named after that
		// field.
		object texts = stats.statusTexts;
		foreach (var f in texts.GetType().GetFields()) f.SetValue(texts, Text(f.Name, stats.gameObject));
		stats.statusTexts = (BattleStatus.stSTATUS_TEXTS)texts;

		var tutorial = Go("Tutorial", profile);
		var pages = tutorial.AddComponent<ImageChange>();
		pages.tutorialParts.changeImage = Add<Image>("Page", tutorial);
		pages.tutorialParts.tutorialImage = new Sprite[8];
		for (int i = 0; i < 8; i++) pages.tutorialParts.tutorialImage[i] = Sprite("tutorial" + i);
		// The starting page is index 1.
		pages.tutorialParts.defaultImageNumber = 1;
		pages.tutorialTitleText = Text("Title", tutorial);
		// Buttons Page1 to Page7 pass indices 1 to 7 to GP_SpriteChange, each labelled with its
		// number.
		for (int i = 1; i < 8; i++) Button("Page" + i, tutorial, pages, "GP_SpriteChange", i, i.ToString());
		var tutorialButton = Go("TutorialButton", profile);
		tutorialButton.AddComponent<Animator>();
		// The button carries an Animator and FirstTimeTutorial.
		tutorialButton.AddComponent<FirstTimeTutorial>();
		Text("Text", tutorialButton, "遊び方");
	}
}
