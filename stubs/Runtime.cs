// Stand-in for the Unity engine's runtime services (UnityEngine.dll): log, time, input, application,
// screen, PlayerPrefs, WWW, random numbers, math values, and the plain holders (sprites, clips,
// renderers, animator parameters, audio sources) that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Line("", message); }
		public static void LogWarning(object message) { Line("Warning: ", message); }
		public static void LogError(object message) { Line("Error: ", message); }
		static void Line(string kind, object message) { Console.Error.WriteLine(kind + (message + "").Replace("\r", "").Replace("\n", " | ")); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at one sixtieth of a second here; Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		/// <summary>
		/// Counts from when this class's static clock starts, not from application start as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public enum KeyCode { None, Return, A, B, D, E, F, J, K, L, P, Q, R, S, U, W, Alpha1, Alpha2, Alpha3, Alpha4, F12 }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		/// <summary>
		/// A writable field here, set by the host; in Unity it is a read-only property fed by the
		/// real mouse.
		/// </summary>
		public static Vector3 mousePosition;
		/// <summary>
		/// Always empty here, so no text is ever being composed by an input method; Unity reports
		/// the pending IME text.
		/// </summary>
		public static string compositionString { get { return ""; } }
		public static Vector2 compositionCursorPos { get { return Vector2.zero; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>For the host: the key goes down for the next frame and up on the one after.</summary>
		public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
		internal static void EndFrame()
		{
			up.Clear();
			foreach (var k in down) { held.Remove(k); up.Add(k); }
			down.Clear();
		}
		internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, WindowsPlayer, WindowsWebPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer here, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		/// <summary>The game's data folder: where the build put it (Resources/ sits there).</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>No browser here: what would open is printed (on the host's screen) and kept in Engine.Opened.</summary>
		public static void OpenURL(string url) { Engine.Opened.Add(url); Console.WriteLine("OpenURL: " + url); }
		public static void ExternalEval(string script) { Engine.Opened.Add(script); Console.WriteLine("ExternalEval: " + script); }
		/// <summary>Writes a blank PNG of the screen's size: the renderer is not here.</summary>
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, Png.Blank(Screen.width, Screen.height)); }
	}

	public struct Resolution { public int width; public int height; }

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			// Takes effect at once here; Unity applies a resolution change at the end of the
			// frame.
			Screen.width = width; Screen.height = height; fullScreen = fullscreen;
		}
	}

	/// <summary>Kept in prefs.json under UNITY_PREFS_DIR (default ~/.config/dango), written on Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string Dir { get { return Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "dango"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				// Changing UNITY_PREFS_DIR reloads from the new folder and drops values that were
				// set but not saved; Unity keeps a single store.
				if (values == null || loadedFrom != Dir)
				{
					loadedFrom = Dir;
					string file = Path.Combine(Dir, "prefs.json");
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); Save(); }
		/// <summary>
		/// Only Save and DeleteAll write the file here; Unity also writes PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Dir);
			File.WriteAllText(Path.Combine(Dir, "prefs.json"), JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>Public fields of serializable classes, as JSON.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// System.Text.Json also writes public properties; Unity's JsonUtility writes only
		/// serializable fields.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	/// <summary>A real HTTP GET with the machine's client (HTTP_PROXY is honoured).</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<HttpResponseMessage> request;
		string body, fault;
		bool waited;
		public WWW(string url) { request = client.GetAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>The frame loop waits once (in real time, at most 15 s) for a download a coroutine yields, so game time does not outrun the network; past that, frames run while it is pending.</summary>
		internal void Settle()
		{
			if (waited) return;
			waited = true;
			try { request.Wait(TimeSpan.FromSeconds(15)); } catch (AggregateException) { }
		}
		public override bool keepWaiting { get { return !isDone; } }
		public string text { get { Finish(); return body ?? ""; } }
		public string error { get { Finish(); return fault; } }
		void Finish()
		{
			if (!isDone || body != null || fault != null) return;
			if (request.IsFaulted || request.IsCanceled) { fault = request.Exception?.GetBaseException().Message ?? "canceled"; return; }
			var r = request.Result;
			body = r.Content.ReadAsStringAsync().Result;
			if (!r.IsSuccessStatusCode) fault = (int)r.StatusCode + " " + r.ReasonPhrase;
		}
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		/// <summary>
		/// Exact comparison here; Unity's operator treats vectors that differ by a tiny amount as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public sealed class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public sealed class Texture : Object { }
	/// <summary>A placeholder clip: silent, of the given length in seconds.</summary>
	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length = 0) { this.name = name; this.length = length; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName;
	}
	public class MeshRenderer : Renderer { }
	public sealed class Camera : Behaviour { public float depth; }
	public class Rigidbody : Component
	{
		public Vector3 position;
		/// <summary>
		/// Does nothing here: there is no physics, so no force ever moves the body.
		/// </summary>
		public void AddForce(Vector3 force) { }
	}
	public class ParticleSystem : Component
	{
		bool playing;
		/// <summary>
		/// True from Play until Stop here; Unity's IsAlive goes false once all particles have died,
		/// and stays true after Stop while particles remain.
		/// </summary>
		public bool IsAlive() { return playing; }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	/// <summary>Holds bool parameters; animations and their events are not played.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
	}

	/// <summary>Plays nothing audible: isPlaying is true from Play for the clip's length, until Stop.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float endsAt = -1;
		public bool isPlaying { get { return clip != null && Time.time < endsAt; } }
		public void Play() { endsAt = Time.time + (clip != null ? clip.length : 0); }
		public void Stop() { endsAt = -1; }
	}

	static class Png
	{
		public static byte[] Blank(int w, int h)
		{
			var raw = new MemoryStream();
			for (int y = 0; y < h; y++) { raw.WriteByte(0); raw.Write(new byte[w * 3], 0, w * 3); }
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BE(w).Concat(BE(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in data) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
			return ~c;
		}
		static byte[] BE(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(BE(data.Length)); s.Write(td); s.Write(BE((int)Crc(td)));
		}
	}
}
