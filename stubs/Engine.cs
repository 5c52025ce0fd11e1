// Stand-in for the Unity engine's player loop: scenes registered by the host (each builder stands
// for a scene asset), the frame order, messages found by name, coroutines, Invoke, Destroy and
// prefab copies. The host (example/) drives it; the scripts only see the Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static bool loading, inFrame, inputDestroys;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int requestedScene = -1;

		/// <summary>Runs at the start of every frame, before Start and Update (Photon's dispatcher uses it).</summary>
		public static event Action BeforeFrame;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>What Application.OpenURL and ExternalEval were asked to open, in order.</summary>
		public static readonly List<string> Opened = new List<string>();
		public static int LoadedLevel = -1;
		public static string LoadedLevelName = "";

		internal sealed class Pending
		{
			public MonoBehaviour owner; public string method; public float due;
			public Pending(MonoBehaviour o, string m, float d) { owner = o; method = m; due = d; }
		}

		/// <summary>Registers the builder of a scene; the first one registered is level 0.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		/// <summary>Forgets every object, pending call and time: a fresh player.</summary>
		public static void Reset()
		{
			foreach (var g in roots.ToList()) MarkDestroyed(g);
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			requestedScene = -1; QuitRequested = false; inFrame = inputDestroys = false; Opened.Clear(); LoadedLevel = -1; LoadedLevelName = "";
			Time.time = 0; Time.frameCount = 0; Input.Clear();
			UnityEngine.EventSystems.EventSystem.Reset();
			ResetStatics?.Invoke();
		}
		/// <summary>Stand-ins that keep state of their own (Photon) clear it here.</summary>
		public static event Action ResetStatics;

		internal static void RequestLoad(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			requestedScene = i;
		}
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene index " + index + " is not in the build settings."); return; }
			requestedScene = index;
		}

		/// <summary>Loads a scene now: scene objects go (but those kept with DontDestroyOnLoad), the builder runs, the new objects wake.</summary>
		public static void LoadScene(string name)
		{
			RequestLoad(name);
			DoLoad();
		}

		static void DoLoad()
		{
			int index = requestedScene;
			requestedScene = -1;
			if (index < 0) return;
			foreach (var g in roots.Where(g => !g.keepOnLoad).ToList()) Kill(g);
			var kept = roots.ToList();
			LoadedLevel = index;
			LoadedLevelName = scenes[index].Key;
			bool wasInFrame = inFrame;
			inFrame = loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (var g in roots.Except(kept).ToList()) Wake(g);
			FlushDestroy();
			foreach (var b in AllBehaviours(true)) Send(b, "OnLevelWasLoaded", index);
			FlushDestroy();
			inFrame = wasInFrame;
		}

		/// <summary>Runs one frame: Start, Update and FixedUpdate, coroutines, Invokes, Destroy, a requested scene load. Destroys asked for between frames (by input) take effect first.</summary>
		public static void Frame()
		{
			if (inputDestroys) FlushDestroy();
			inputDestroys = false;
			inFrame = true;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			BeforeFrame?.Invoke();
			var live = new List<MonoBehaviour>();
			foreach (var root in roots.ToList()) Collect(root, live);
			foreach (var b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			foreach (var b in live)
			{
				MethodInfo[] loop;
				if (!updates.TryGetValue(b.GetType(), out loop))
					updates[b.GetType()] = loop = new[] { FindMethod(b.GetType(), "Update"), FindMethod(b.GetType(), "FixedUpdate") };
				MethodInfo update = loop[0], fixedUpdate = loop[1];
				if ((update != null || fixedUpdate != null) && b.started && b.isActiveAndEnabled)
				{
					if (update != null) Call(b, update, null);
					if (fixedUpdate != null) Call(b, fixedUpdate, null);
				}
			}
			foreach (var co in coroutines.ToList())
			{
				if (co.routine.Current is WWW www) www.Settle();
				if (co.done || co.frame == Time.frameCount || co.routine.Current is CustomYieldInstruction y && y.keepWaiting) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var p in invokes.Where(p => p.due <= Time.time).ToList())
			{
				invokes.Remove(p);
				if (Object.Alive(p.owner)) Send(p.owner, p.method);
			}
			FlushDestroy();
			DoLoad();
			Input.EndFrame();
			inFrame = false;
		}

		/// <summary>Runs the frames of that much game time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		static void FlushDestroy()
		{
			var list = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (var o in list) Kill(o);
		}

		internal static void Step(Coroutine co)
		{
			if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			try { co.done = !co.routine.MoveNext(); }
			catch (Exception e) { co.done = true; Debug.LogError(Unwrap(e)); }
		}

		static void Kill(Object o)
		{
			var go = o as GameObject;
			if (go == null)
			{
				var c = o as Component;
				if (c == null) { o.destroyed = true; return; }
				c.destroyed = true;
				if (c is MonoBehaviour m && m.enableSent) { m.enableSent = false; Send(m, "OnDisable"); }
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed) return;
			go.SetActiveRaw(false);
			Wake(go);
			var t = go.transform;
			if (t.parentTrans != null) t.parentTrans.children.Remove(t);
			roots.Remove(go);
			MarkDestroyed(go);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(p => p.owner.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (var g in Tree(go)) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
		}

		/// <summary>Awake for the scripts of active objects that have not had it, then OnEnable or OnDisable where the state changed.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading) return;
			foreach (var m in Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!m.awoken && Object.Alive(m) && m.gameObject.activeInHierarchy) { m.awoken = true; Send(m, "Awake"); }
				if (m.awoken && m.isActiveAndEnabled != m.enableSent)
				{
					m.enableSent = !m.enableSent;
					Send(m, m.enableSent ? "OnEnable" : "OnDisable");
				}
			}
		}

		/// <summary>The enabled scripts of an active object and its active children, in hierarchy order.</summary>
		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (var c in go.components)
				if (c is MonoBehaviour m && m.enabled && !m.destroyed) list.Add(m);
			foreach (var t in go.transform.children) Collect(t.gameObject, list);
		}

		internal static List<GameObject> Tree(GameObject go)
		{
			var list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
			return list;
		}
		internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
		{
			return roots.ToList().SelectMany(Tree).Where(g => !g.destroyed && (!activeOnly || g.activeInHierarchy));
		}
		/// <summary>Every live behaviour of the scene (active ones only when asked), in hierarchy order.</summary>
		public static List<Behaviour> AllBehaviours(bool activeOnly)
		{
			return SceneObjects(activeOnly).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => !activeOnly || b.isActiveAndEnabled).ToList();
		}
		/// <summary>The root scene objects, in order.</summary>
		public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

		internal static Transform FindPath(Transform from, string path, bool activeOnly)
		{
			var parts = path.Split('/');
			int i = 0;
			if (path.StartsWith("/") || from == null)
			{
				// An absolute path starts at a root; a relative one with no start matches its first name anywhere.
				bool absolute = path.StartsWith("/");
				if (absolute) i = 1;
				var level = (absolute ? roots.Where(g => !activeOnly || g.activeInHierarchy) : SceneObjects(activeOnly)).Select(g => g.transform);
				from = level.FirstOrDefault(t => t.name == parts[i]);
				if (from == null) return null;
				i++;
			}
			for (; i < parts.Length && from != null; i++)
			{
				if (parts[i] == "") continue;
				from = parts[i] == ".." ? from.parent : from.children.FirstOrDefault(t => t.name == parts[i] && (!activeOnly || t.gameObject.activeInHierarchy));
			}
			return from;
		}

		/// <summary>Marks an object (and its children) as an asset: outside the scene, never found or updated, kept across loads.</summary>
		public static GameObject Asset(GameObject go)
		{
			roots.Remove(go);
			if (go.transform.parentTrans != null) { go.transform.parentTrans.children.Remove(go.transform); go.transform.parentTrans = null; }
			foreach (var g in Tree(go)) g.isAsset = true;
			return go;
		}

		// ---- messages -------------------------------------------------------------------------

		static readonly Dictionary<Type, MethodInfo[]> updates = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>The method of that name on the most derived class, private ones included, as Unity finds messages.</summary>
		public static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
				if (found != null) break;
			}
			return methodCache[(type, name)] = found;
		}

		/// <summary>Calls the message on the component if it defines it; a method with no parameters takes a message that carries one.</summary>
		public static bool Send(Component target, string message, params object[] args)
		{
			var m = FindMethod(target.GetType(), message);
			if (m == null) return false;
			int n = m.GetParameters().Length;
			Call(target, m, n == 0 ? null : args.Take(n).ToArray());
			return true;
		}
		static void Call(Component target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (Exception e) { Debug.LogError(Unwrap(e)); }
		}
		public static Exception Unwrap(Exception e) { return e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e; }

		// ---- prefab copies ----------------------------------------------------------------------

		internal static Object Copy(Object original, Vector3? position)
		{
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return original;
			var map = new Dictionary<object, object>();
			var copy = Clone(srcGo, map);
			roots.Add(copy);
			copy.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.localPosition = position.Value;
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject Clone(GameObject src, Dictionary<object, object> map)
		{
			var t = (Transform)Activator.CreateInstance(src.transform.GetType());
			var go = new GameObject(t) { name = src.name, tag = src.tag };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go; map[src.transform] = t;
			foreach (var c in src.components.Where(c => c != src.transform))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType());
				nc.gameObject = go; go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children)
			{
				var cc = Clone(child.gameObject, map);
				cc.transform.parentTrans = t; t.children.Add(cc.transform);
			}
			return go;
		}

		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.Name.Contains("k__BackingField") && t.Assembly != typeof(Engine).Assembly) continue;
					bool engineType = t.Assembly == typeof(Engine).Assembly;
					if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (var f in Serialized(src.GetType()))
			{
				if (!Serializable(f.FieldType)) continue;
				f.SetValue(dst, Map(f.GetValue(src), f.FieldType, map));
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable || t.Assembly == typeof(Engine).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		static object Map(object v, Type type, Dictionary<object, object> map)
		{
			if (v == null || v is string || type.IsPrimitive || type.IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), a.GetType().GetElementType(), map), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				var et = v.GetType().GetGenericArguments()[0];
				foreach (var e in list) nl.Add(Map(e, et, map));
				return nl;
			}
			var copy = v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
