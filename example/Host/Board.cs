// The board scene: room info, the board and its pieces, player panels, the twelve move cards, the
// turn card, rounds, the boxes of a game (ready, start, round pop-ups, practice, result, back to
// the lobby, recruit), emotes and the chat window.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// Arrow labels indexed by direction 0 to 3. The card loop, CardFaces and the panel's hand
	/// texts use the same index as the PlayerListManager.enDIR cast, so this order must match that
	/// enum. For example, dir 1 at depth 2 gives the label "→2".
	/// </summary>
	static readonly string[] Directions = { "↑", "→", "↓", "←" };

	/// <summary>
	/// Builds the scene that Register maps to "mainBoardGame". Managers are linked to each other by
	/// direct field assignment. GameBoxes must run after Common, because it overwrites slots in the
	/// menu.objBox array that Common creates and fills.
	/// </summary>
	static void Board()
	{
		var canvas = Go("Canvas", (Transform)null);
		// Passing true here ends up as VolumeBar.isMoveLobbyButton. The returned transform is
		// GameAdmin, so the Find calls below depend on the child names that Common gives.
		var admin = Common(canvas, true);
		var managers = admin.GetComponent<GameManagers>();
		var menu = admin.Find("MenuManager").GetComponent<MenuManager>();

		var roomGo = Go("Room", canvas);
		var room = roomGo.AddComponent<RoomBoard>();
		room.roomNameTxt = Text("RoomName", roomGo);
		room.roomNameShadowTxt = Text("RoomNameShadow", roomGo);
		room.roomNowNinzuuTxt = Text("NowPlayers", roomGo);
		room.roomMaxNinzuuTxt = Text("MaxPlayers", roomGo);
		room.gameTypeObj = Go("GameType", roomGo);
		room.gameTypeValueTxt = Text("Text", room.gameTypeObj);
		// Both lines reach the ModeManager that Common adds to ValueManager. They set its default
		// status and give it this scene's RoomBoard.
		admin.Find("ValueManager").GetComponent<ModeManager>().defaultStatus = ModeManager.enGAME_MODE.readyStay;
		admin.Find("ValueManager").GetComponent<ModeManager>().roomBoard = room;

		var boardGo = Go("Board", canvas);
		var board = boardGo.AddComponent<BoardManager>();
		var round = Add<RoundManager>("Round", canvas);
		// The cast holds because Go always creates its object with a RectTransform.
		round.playerCursorRectTrans = (RectTransform)Go("Cursor", round.gameObject).transform;
		round.drawRoundText = Text("Text", round.gameObject, "-");
		var players = Add<PlayerListManager>("Players", canvas);
		var cards = Add<CardManager>("Cards", canvas);
		cards.gameObject.AddComponent<Animator>();
		// The PhotonView is added to the same object before BoardPhotonManager, which then gets
		// the player list, the room info and its two sounds.
		var net = Go("BoardPhoton", canvas);
		net.AddComponent<PhotonView>();
		var boardPhoton = net.AddComponent<BoardPhotonManager>();
		boardPhoton.playerListMng = players;
		boardPhoton.roomBoard = room;
		boardPhoton.connectSe = Clip("connect");
		boardPhoton.disConnectSe = Clip("disconnect");
		// GameManagers under GameAdmin gets the four board-side managers, so other scripts can
		// reach them through it.
		managers.playerList = players;
		managers.boardList = board;
		managers.cardMng = cards;
		managers.boardPhotonMng = boardPhoton;

		// Board: a 10 x 8 grid of tiles, dango, the piece (Moyaji) and the "once more" mark.
		board.roundMng = round;
		board.playerListMng = players;
		board.cardManager = cards;
		// Each tile prefab carries a "Position" Text. pave sets the grid size, and the tiles are
		// parented under "Tiles".
		var tile = Prefab("Tile");
		Text("Position", tile);
		board.tileParts = new BoardManager.stTILE { pave = new Vector2(10, 8), prefab = tile, parent = Go("Tiles", boardGo).transform };
		var dango = Prefab("Dango");
		dango.AddComponent<Animator>();
		var dangoAction = dango.AddComponent<DangoAction>();
		dangoAction.dangoImage = Add<Image>("Image", dango).transform;
		dangoAction.escapeDangoTrans = Add<Image>("Escape", dango).transform;
		// Four escape sprites, in the same colour order as the player panel's counters.
		dangoAction.escapeSprite = new[] { Sprite("escapePink"), Sprite("escapeWhite"), Sprite("escapeGreen"), Sprite("escapeColors") };
		board.dangoParts = new BoardManager.stTILE { prefab = dango };
		var moyaji = Prefab("Moyaji");
		moyaji.AddComponent<Animator>();
		// The field name moayjiInfo is used as it stands; the default scale is set on it.
		moyaji.AddComponent<MoyajiAction>().moayjiInfo.defaultScale = new Vector3(1, 1, 1);
		board.moyajiParts = new BoardManager.stTILE { prefab = moyaji, parent = Go("Pieces", boardGo).transform };
		var again = Prefab("GetColors");
		Text("Text", again, "もう一度！");
		board.getColorsParts = new BoardManager.stTILE { prefab = again };
		board.typeSprites = new Sprite[17];
		// Sprite i is named after enum member i through ToString. For i = 0 the name is the first
		// member's name. An index with no enum member would give its number as text, for example
		// "16".
		for (int i = 0; i < board.typeSprites.Length; i++) board.typeSprites[i] = Sprite(((BoardManager.enBOARD_TYPE)i).ToString());
		board.seAudioClips = new BoardManager.stSE { getDango = Clip("getDango"), lostDango = Clip("lostDango"), moveMoyaji = Clip("moveMoyaji"), getColorsSe = Clip("getColors"), outBoardSe = Clip("outBoard") };

		// Players: the panel prefab, the turn card, icons and emotes.
		players.boardMng = board;
		players.roundMng = round;
		players.playerParts = new PlayerListManager.stPARTS { prefab = PlayerPanel(), contents = Go("List", players.gameObject).transform };
		players.shufflePanelSe = Clip("shufflePanel");
		var icons = Add<IconList>("IconList", players.gameObject);
		icons.iconSprite = new Sprite[IconCount];
		// Icons are named icon0 up to icon(IconCount − 1); with IconCount 8 the last is "icon7".
		for (int i = 0; i < IconCount; i++) icons.iconSprite[i] = Sprite("icon" + i);
		icons.iconParts.prefab = Prefab("Icon");
		// The icon container is created inactive.
		icons.iconParts.contents = Go("Icons", icons.gameObject, false);
		players.iconList = icons;
		// A single array drives both the emote prefabs here and the emote buttons below. Button i
		// passes i to AddEmot, so it corresponds to emotPrefab[i].
		string[] emotes = { "！", "？", "♪", "…", "わーい", "よろしく", "ありがとう", "ごめん" };
		players.emotPrefab = new GameObject[emotes.Length];
		for (int i = 0; i < emotes.Length; i++)
		{
			players.emotPrefab[i] = Prefab("Emote" + i);
			players.emotPrefab[i].AddComponent<EmotTask>();
			Text("Text", players.emotPrefab[i], emotes[i]);
		}
		var turnCard = Add<TrunCardTask>("TurnCard", canvas);
		// CardFaces(0) through CardFaces(3) follow the Directions order: up, right, down, left.
		turnCard.trunCard = new TrunCardTask.stPARTS_TRUNCARD { upCards = CardFaces(0), rightCards = CardFaces(1), downCards = CardFaces(2), leftCards = CardFaces(3), contents = Go("Card", turnCard.gameObject) };
		players.trunCardObject = turnCard.gameObject;

		// The hand: four directions x depths 1 to 3.
		cards.cardPanels = new Transform[4];
		cards.isReloadCard = true;
		// Makes 4 direction panels with 3 cards each, 12 cards in all. dir names the panel through
		// enDIR and also sets cardInfo.dir. For example, dir 2 at depth 3 makes "Card3" labelled
		// "↓3".
		for (int dir = 0; dir < 4; dir++)
		{
			var panel = Go(((PlayerListManager.enDIR)dir).ToString(), cards.gameObject);
			cards.cardPanels[dir] = panel.transform;
			for (int depth = 1; depth <= 3; depth++)
			{
				var card = Add<CardAction>("Card" + depth, panel);
				card.cardInfo = new CardAction.stCARD_INFO { dir = (PlayerListManager.enDIR)dir, depth = depth };
				card.playerListMng = players;
				card.boardMng = board;
				card.cardMng = cards;
				// Clip builds a new AudioClip on every call, so each card gets its own clip
				// objects.
				card.seEnterCard = Clip("enterCard");
				card.seSelectCard = Clip("selectCard");
				card.gameObject.AddComponent<Outline>();
				Text("Text", card.gameObject, Directions[dir] + depth);
			}
		}

		// Replaces seven of the twenty default boxes from Common with game-specific ones.
		GameBoxes(menu);

		// Emotes: buttons and keys.
		var emoteGo = Go("Emote", canvas);
		var emote = emoteGo.AddComponent<EmotAction>();
		emote.emoteFilterPanel = Go("Filter", emoteGo);
		// EmoteInput points at the same EmotAction that the buttons call, so keys and buttons go
		// through one handler.
		emoteGo.AddComponent<EmoteInput>().emoteAction = emote;
		for (int i = 0; i < emotes.Length; i++) Button("Emote" + i, emoteGo, emote, "AddEmot", i, emotes[i]);

		var recruit = Go("RecruitButton", canvas);
		// TwitterSend sits on the button's own object and is the target of its OnClick.
		recruit.AddComponent<Button>().onClick.AddPersistent(recruit.AddComponent<TwitterSend>(), "GP_OpenTwitterInfo");
		Text("Text", recruit, "募集する");

		// The chat box is a child of GameAdmin, not the Canvas. Go gives it a RectTransform, which
		// the header, footer and reset code cast to.
		ChatWindow(Go("ChatSystem_Box", admin));
	}

	/// <summary>
	/// Returns three prefabs for one direction. Array index 0 to 2 maps to depth labels 1 to 3. For
	/// example, dir 3 gives "Card←1", "Card←2" and "Card←3".
	/// </summary>
	static GameObject[] CardFaces(int dir)
	{
		var faces = new GameObject[3];
		for (int depth = 0; depth < 3; depth++)
		{
			faces[depth] = Prefab("Card" + Directions[dir] + (depth + 1));
			Text("Text", faces[depth], Directions[dir] + (depth + 1));
		}
		return faces;
	}

	/// <summary>
	/// Builds one count widget with an Animator and PlPanelDabgis, and returns its transform and
	/// its "Value" Text. PlayerPanel uses it four times.
	/// </summary>
	static PlayerBoard.stGUIS.stDANGOS Counter(string name, GameObject panel)
	{
		var counter = Go(name, panel);
		counter.AddComponent<Animator>();
		counter.AddComponent<PlPanelDabgis>();
		return new PlayerBoard.stGUIS.stDANGOS { dangoTrans = counter.transform, txtValue = Text("Value", counter) };
	}

	/// <summary>
	/// Fills the GUI struct step by step and hands it to PlayerBoard.panelInfo only at the end.
	/// Anything added after that assignment would not reach the component.
	/// </summary>
	static GameObject PlayerPanel()
	{
		var panel = Prefab("PlayerPanel");
		panel.AddComponent<Image>();
		var info = new PlayerBoard.stGUIS();
		info.playerIcon = Add<Image>("Icon", panel);
		// Panels start with the first icon sprite.
		info.playerIcon.sprite = Sprite("icon0");
		info.playerName = Text("Name", panel);
		info.modeValue = Text("Mode", panel);
		info.pink = Counter("Pink", panel);
		info.white = Counter("White", panel);
		info.green = Counter("Green", panel);
		info.colors = Counter("Colors", panel);
		info.readyImg = Go("Ready", panel);
		info.readyImg.AddComponent<ReadyImage>();
		Text("Text", info.readyImg, "OK");
		info.cpuImg = Go("Cpu", panel);
		Text("Text", info.cpuImg, "CPU");
		info.faceImg = Add<Image>("Face", panel);
		info.faceImg.gameObject.AddComponent<Animator>();
		info.cardsInfo.cardInfoPanel = Go("Hand", panel);
		info.cardsInfo.cardsValue = new Text[4];
		// One hand-count Text per direction, named by arrow in Directions order.
		for (int i = 0; i < 4; i++) info.cardsInfo.cardsValue[i] = Text(Directions[i], info.cardsInfo.cardInfoPanel);
		panel.AddComponent<PlayerBoard>().panelInfo = info;
		return panel;
	}

	/// <summary>The boxes a game opens: ready, start, round pop-up, result, back to the lobby, recruit, practice.</summary>
	static void GameBoxes(MenuManager menu)
	{
		// The ready box opens with no close button; the player leaves it through ready or back to
		// the lobby.
		var ready = Box("readyButton", null, false);
		var readyButton = ready.AddComponent<ReadyButton>();
		Button("ReadyButton", ready, readyButton, "GP_ReadyButton", null, "準備完了");
		Button("BackLobbyButton", ready, readyButton, "GP_PopupBackLobbyMessage", null, "ロビーへ");
		// The enum cast selects the slot, overwriting Common's default box for that value.
		menu.objBox[(int)MenuManager.enMenu.readyButton] = ready;

		var start = Box("startGame", "ゲームスタート！", false);
		start.AddComponent<StartGamePop>().SeInit = Clip("startGame");
		menu.objBox[(int)MenuManager.enMenu.startGame] = start;

		var pop = Box("roundPop", null, false);
		var roundPop = pop.AddComponent<RoundPop>();
		roundPop.roundText = Text("Text", pop);
		roundPop.sePop = Clip("pop");
		menu.objBox[(int)MenuManager.enMenu.roundPop] = pop;

		var result = Box("resultGame", "結果", false);
		var resultManager = result.AddComponent<ResultManager>();
		var row = Prefab("ResultRow");
		var draws = new ResultPlayerPanel.stPLAYER_DRAWS
		{
			oukanImage = Add<Image>("Crown", row), rankValue = Text("Rank", row), nameValue = Text("Name", row),
			pinkValue = Text("Pink", row), whiteValue = Text("White", row), greenValue = Text("Green", row), colorsValue = Text("Colors", row),
		};
		row.AddComponent<ResultPlayerPanel>().playerDraws = draws;
		// Result rows are copied from the row prefab, up to 6 of them. Grid sets the stop action
		// for when that limit is reached.
		resultManager.gridParts = Grid(row, Go("Rows", result), 6);
		Button("OkButton", result, resultManager, "GP_ResultOk", null, "OK");
		menu.objBox[(int)MenuManager.enMenu.resultGame] = result;

		var back = Box("popupBackLobbyInfo", "ロビーへ戻りますか？");
		// A second ReadyButton, separate from the ready box's one, serves as the target for
		// GP_ExitRoom.
		Button("ExitRoomButton", back, back.AddComponent<ReadyButton>(), "GP_ExitRoom", null, "ロビーへ戻る");
		menu.objBox[(int)MenuManager.enMenu.popupBackLobbyInfo] = back;

		var recruit = Box("popupTwitterSendInfo", "遊び相手を募集します");
		Button("TweetButton", recruit, recruit.AddComponent<TwitterSend>(), "GP_TwitterSend", null, "ツイートする");
		menu.objBox[(int)MenuManager.enMenu.popupTwitterSendInfo] = recruit;

		var practice = Box("popupPracticeInfo", "CPUと練習しますか？", false);
		var mode = practice.AddComponent<PracticeMode>();
		// The three buttons differ only in the enCPU_LEVEL value, passed as an int to
		// GP_PracticeStart.
		mode.easyBtn = Button("EasyButton", practice, mode, "GP_PracticeStart", (int)BoardManager.enCPU_LEVEL.low, "かんたん").gameObject;
		mode.normalBtn = Button("NormalButton", practice, mode, "GP_PracticeStart", (int)BoardManager.enCPU_LEVEL.normal, "ふつう").gameObject;
		mode.hardBtn = Button("HardButton", practice, mode, "GP_PracticeStart", (int)BoardManager.enCPU_LEVEL.high, "むずかしい").gameObject;
		Button("RecruitButton", practice, mode, "GP_PopupPracticeInfo", null, "募集する");
		Button("CloseButton", practice, mode, "GP_CloseInfo", null, "閉じる");
		menu.objBox[(int)MenuManager.enMenu.popupPracticeInfo] = practice;
	}

	/// <summary>The chat window, the board's only (its RPC needs a room): input, log rows, its own view, the SendLog copy, drag and resize.</summary>
	static void ChatWindow(GameObject box)
	{
		var chat = box.AddComponent<ChatSystem>();
		chat.chatInputBox = Input("ChatInput", box);
		chat.logContents = Go("Log", box).transform;
		var log = Prefab("ChatLine");
		log.AddComponent<ChatLog>().messageText = Text("Text", log);
		chat.chatPrefab = log;
		// The chat gets a PhotonView of its own, on its box.
		chat.photonView = box.AddComponent<PhotonView>();
		chat.sendLog = box.AddComponent<SendLog>();
		// SendLog posts to the shared SendLogUrl defined in Scenes.
		chat.sendLog.url = SendLogUrl;
		var header = Add<ChatHeader>("Header", box);
		header.ChatWindowRect = (RectTransform)box.transform;
		header.gameObject.AddComponent<Button>().onClick.AddPersistent(header, "PushMinimais");
		// The header and the footer both get the window's RectTransform.
		Add<ChatFooter>("Footer", box).ChatWindowRect = (RectTransform)box.transform;
		var reset = Add<WindowReset>("ResetButton", box);
		reset.chatSystemRect = (RectTransform)box.transform;
		reset.gameObject.AddComponent<Button>().onClick.AddPersistent(reset, "PushWindowReset");
		var ime = Add<ImeText>("Ime", box);
		ime.ime.baseInput = chat.chatInputBox;
		ime.ime.imeText = Text("Text", ime.gameObject);
		// The debug texts sit under an inactive "Debug" object. dbgNowTxt is placed under
		// dbgStartTxt's parent, so both share it.
		ime.ime.dbgStartTxt = Add<Text>("DebugStart", Go("Debug", ime.gameObject, false));
		ime.ime.dbgNowTxt = Add<Text>("DebugNow", ime.ime.dbgStartTxt.transform.parent);
	}
}
