// Stand-in for Photon Unity Networking (PUN classic) and Photon's cloud: one local client and an
// in-process server holding rooms in memory. Callbacks arrive on later frames through a dispatcher
// that the frame loop runs; RPCs run on this client only (there is no other client here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PeerState { Uninitialized, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnected }
public enum PhotonTargets { All, Others, MasterClient }

public class PhotonPlayer
{
	public int ID = -1;
	public bool isMasterClient;
	/// <summary>
	/// Every PhotonPlayer here reports the local PhotonNetwork.playerName; in PUN each player
	/// carries its own name.
	/// </summary>
	public string name { get { return PhotonNetwork.playerName; } }
	public override string ToString() { return "#" + ID + " '" + name + "'"; }
}

public class RoomInfo
{
	public string name;
	public int maxPlayers;
	public bool visible = true;
	public bool open = true;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int lastActor;
	public int playerCount { get { return players.Count; } }
}
public class Room : RoomInfo { }

public static class PhotonNetwork
{
	static readonly Dictionary<string, Room> server = new Dictionary<string, Room>();
	static readonly Queue<Action> pending = new Queue<Action>();

	static PhotonNetwork()
	{
		Engine.BeforeFrame += Dispatch;
		Engine.ResetStatics += () =>
		{
			server.Clear(); pending.Clear(); room = null; player = new PhotonPlayer();
			playerName = ""; connectionStateDetailed = PeerState.Uninitialized;
		};
	}

	public static PeerState connectionStateDetailed { get; private set; }
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer();
	public static string playerName { get; set; } = "";
	public static Room room { get; private set; }
	public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }
	public static bool isMasterClient { get { return player.isMasterClient; } }
	public static bool isNonMasterClientInRoom { get { return room != null && !player.isMasterClient; } }
	public static int countOfRooms { get { return connected ? server.Count : 0; } }
	/// <summary>
	/// Counts one player whenever connected; in PUN this is the number of players on the whole
	/// server.
	/// </summary>
	public static int countOfPlayers { get { return connected ? 1 : 0; } }
	static bool connected { get { return connectionStateDetailed != PeerState.Uninitialized && connectionStateDetailed != PeerState.Disconnected; } }
	static bool inLobby { get { return connectionStateDetailed == PeerState.JoinedLobby || connectionStateDetailed == PeerState.ConnectedToMaster; } }

	public static RoomInfo[] GetRoomList() { return connected ? server.Values.Where(r => r.visible).ToArray() : new RoomInfo[0]; }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connected) return false;
		connectionStateDetailed = PeerState.ConnectingToMasterserver;
		Later(() => connectionStateDetailed = PeerState.ConnectedToMaster, "OnConnectedToMaster");
		JoinLobbyLater();
		return true;
	}

	static void JoinLobbyLater()
	{
		Later(() => { connectionStateDetailed = PeerState.JoinedLobby; Later(null, "OnReceivedRoomListUpdate"); }, "OnJoinedLobby");
	}

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		if (!inLobby)
		{
			Debug.LogError("CreateRoom failed. Client is not on Master Server or not yet ready to call operations.");
			return false;
		}
		connectionStateDetailed = PeerState.Joining;
		Later(() =>
		{
			if (server.ContainsKey(roomName)) { connectionStateDetailed = PeerState.JoinedLobby; Send("OnPhotonCreateRoomFailed"); return; }
			server[roomName] = new Room { name = roomName, visible = isVisible, open = isOpen, maxPlayers = maxPlayers };
			// Only OnJoinedRoom follows a creation here; PUN sends OnCreatedRoom before
			// OnJoinedRoom.
			Enter(server[roomName]);
		}, null);
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!inLobby) { Debug.LogError("JoinRoom failed. Client is not on Master Server or not yet ready to call operations."); return false; }
		if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom failed: no room name given."); return false; }
		connectionStateDetailed = PeerState.Joining;
		Later(() =>
		{
			Room r;
			if (!server.TryGetValue(roomName, out r) || !r.open || r.maxPlayers > 0 && r.playerCount >= r.maxPlayers)
			{
				connectionStateDetailed = PeerState.JoinedLobby;
				Send("OnPhotonJoinRoomFailed");
				return;
			}
			Enter(r);
		}, null);
		return true;
	}

	static void Enter(Room r)
	{
		player = new PhotonPlayer { ID = ++r.lastActor, isMasterClient = r.players.Count == 0 };
		r.players.Add(player);
		room = r;
		connectionStateDetailed = PeerState.Joined;
		Send("OnJoinedRoom");
	}

	public static bool LeaveRoom()
	{
		if (room == null) return false;
		// No OnLeftRoom is sent here, unlike PUN, which sends it when the client leaves a room.
		room.players.Remove(player);
		if (room.players.Count == 0) server.Remove(room.name);
		room = null;
		player = new PhotonPlayer();
		connectionStateDetailed = PeerState.ConnectedToMaster;
		JoinLobbyLater();
		return true;
	}

	public static bool LeaveLobby()
	{
		if (connectionStateDetailed != PeerState.JoinedLobby) return false;
		connectionStateDetailed = PeerState.ConnectedToMaster;
		return true;
	}

	public static void Disconnect()
	{
		if (!connected) return;
		LeaveRoom();
		pending.Clear();
		connectionStateDetailed = PeerState.Disconnected;
		Later(null, "OnDisconnectedFromPhoton");
	}

	static void Later(Action change, string callback)
	{
		pending.Enqueue(() => { change?.Invoke(); if (callback != null) Send(callback); });
	}

	/// <summary>Runs once a frame: what was queued before this frame happens now, in order.</summary>
	static void Dispatch()
	{
		int n = pending.Count;
		for (int i = 0; i < n && pending.Count > 0; i++) pending.Dequeue()();
	}

	/// <summary>A callback goes to every active script that defines it, private ones included.</summary>
	static void Send(string callback, params object[] args)
	{
		foreach (var b in Engine.AllBehaviours(true)) Engine.Send(b, callback, args);
	}

	internal static void RunRpc(PhotonView view, string methodName, PhotonTargets target, object[] args)
	{
		if (room == null) { Debug.LogError("PhotonView.RPC(\"" + methodName + "\") can't be sent outside a room."); return; }
		if (target == PhotonTargets.Others || target == PhotonTargets.MasterClient && !isMasterClient) return;
		int found = 0;
		foreach (var mb in view.GetComponents<UnityEngine.MonoBehaviour>())
			for (var t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object[] call;
					if (m.Name != methodName || !m.IsDefined(typeof(RPC), false) || !Fits(m, args, out call)) continue;
					found++;
					try { m.Invoke(mb, call); }
					catch (Exception e) { Debug.LogError(Engine.Unwrap(e)); }
				}
		if (found == 0) Debug.LogError("PhotonView with ID " + view.GetInstanceID() + " has no method \"" + methodName + "\" that takes " + args.Length + " argument(s).");
	}

	static bool Fits(MethodInfo m, object[] args, out object[] call)
	{
		var ps = m.GetParameters();
		call = null;
		if (args.Length > ps.Length) return false;
		call = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			if (i < args.Length)
			{
				if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
				call[i] = args[i];
			}
			else if (ps[i].IsOptional) call[i] = ps[i].DefaultValue;
			else return false;
		}
		return true;
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.RunRpc(this, methodName, target, parameters ?? new object[0]);
	}
	public int GetInstanceID() { return GetHashCode(); }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public static class GameObjectExtensions
{
	public static bool GetActive(this GameObject target) { return target.activeInHierarchy; }
}
