using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program as a user meets it: the host's scenes and typed commands, a fresh save folder per
/// test, and the web stand-in (stubs/web/server.py) on 127.0.0.1 behind HTTP_PROXY.
/// </summary>
static class Play
{
	static readonly string root = Repo();
	public static readonly string WebRoot = Directory.CreateTempSubdirectory("dango-web").FullName;
	public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
	/// <summary>The web stand-in's port, behind HTTP_PROXY.</summary>
	public static readonly int Port = FreePort();
	static Process web;

	static Play()
	{
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Port);
		Console.SetError(TextWriter.Null);
		Scenes.Register();
		StartWeb();
		AppDomain.CurrentDomain.ProcessExit += (s, e) => StopWeb();
	}

	static string Repo()
	{
		var dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs", "web", "server.py"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	public static void StartWeb()
	{
		var info = new ProcessStartInfo("python3") { RedirectStandardOutput = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(root, "stubs", "web", "server.py"));
		info.ArgumentList.Add(Port.ToString());
		info.ArgumentList.Add(WebRoot);
		web = Process.Start(info);
		web.OutputDataReceived += (s, e) => { if (e.Data != null) Requests.Enqueue(e.Data); };
		web.BeginOutputReadLine();
		for (int i = 0; i < 100; i++)
		{
			try { new TcpClient("127.0.0.1", Port).Dispose(); return; }
			catch (SocketException) { System.Threading.Thread.Sleep(50); }
		}
	}

	public static void StopWeb()
	{
		if (web != null && !web.HasExited) { web.Kill(); web.WaitForExit(); }
	}

	/// <summary>Whether the web server logged a request holding that text (waiting up to 2 s: senders do not wait).</summary>
	public static bool Requested(string part)
	{
		for (int i = 0; i < 100 && !Requests.Any(r => r.Contains(part)); i++) System.Threading.Thread.Sleep(20);
		return Requests.Any(r => r.Contains(part));
	}

	/// <summary>What the web server answers for do_ver.txt and do_url.txt.</summary>
	public static void Serve(string version, string url = "https://downloads.example/dango/")
	{
		var dir = Directory.CreateDirectory(Path.Combine(WebRoot, "Unity", "dango_oyaji")).FullName;
		File.WriteAllText(Path.Combine(dir, "do_ver.txt"), version);
		File.WriteAllText(Path.Combine(dir, "do_url.txt"), url);
	}

	/// <summary>A fresh player in that scene; the save folder is new unless kept (a restart).</summary>
	public static void Fresh(string scene = "Title", bool keepSave = false)
	{
		Engine.Reset();
		if (!keepSave) Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", Directory.CreateTempSubdirectory("dango-prefs").FullName);
		SaveLoad.Load();
		Serve("1.00");
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>A save made before the program starts (Fresh with keepSave then loads it).</summary>
	public static void Saved(Action<SaveLoad.stPLAYER_INFO> change)
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", Directory.CreateTempSubdirectory("dango-prefs").FullName);
		SaveLoad.Load();
		change(SaveLoad.Data.playerInfo);
		SaveLoad.Save();
	}

	/// <summary>Typed commands, as the host takes them.</summary>
	public static void Do(params string[] commands)
	{
		foreach (var c in commands) Program.Command(c, TextWriter.Null);
	}

	public static GameObject At(string path) { return Program.Find(path); }

	/// <summary>The text shown at a path, or null when nothing active is there.</summary>
	public static string Text(string path)
	{
		var go = At(path);
		if (!go) return null;
		var text = go.GetComponent<Text>();
		return text ? text.text : go.GetComponent<InputField>()?.text;
	}

	/// <summary>Everything the screen shows, as `show` prints it.</summary>
	public static string Screen()
	{
		var w = new StringWriter();
		Program.Show(w);
		return w.ToString();
	}

	public const string Lobby = "/Canvas/Lobby/LobbyPanel(Clone)";
	public const string Create = Lobby + "/Rooms/CreateRoom(Clone)";
	public const string Menu = "/GameAdmin/MenuManager";

	/// <summary>The lobby, connected, with its room list.</summary>
	public static void InLobby(bool keepSave = false)
	{
		Fresh("lobbyBoardGame", keepSave);
		Do("wait 0.2");
	}

	/// <summary>Into a new room of one's own: the board scene, ready box shown.</summary>
	public static void InRoom(string name = "テスト部屋", bool keepSave = false)
	{
		InLobby(keepSave);
		Do("type " + Create + "/RoomNameInput " + name, "click " + Create + "/CreateButton", "wait 3");
	}

	/// <summary>Picks a card whenever the game asks, until the result box shows (or time runs out); returns who was moving at each look.</summary>
	public static System.Collections.Generic.List<string> PlayToResult(float limitSeconds = 900)
	{
		var movers = new System.Collections.Generic.List<string>();
		for (float t = 0; t < limitSeconds && !At(Menu + "/resultGame(Clone)"); t += 0.5f)
		{
			if (GameManagers.Mode.GameMode == ModeManager.enGAME_MODE.movePopup)
			{
				movers.Add(GameManagers.PlayerList.playerList_mst[GameManagers.BoardList.roundMng.roundAdmin.move.now].name);
			}
			if (GameManagers.Mode.GameMode == ModeManager.enGAME_MODE.selectCard)
			{
				var card = GameManagers.CardMng.cardPanels.SelectMany(p => p.Cast<Transform>()).First(c => c.gameObject.activeInHierarchy);
				Do("click " + Program.Path(card));
			}
			Do("wait 0.5");
		}
		return movers;
	}
}
