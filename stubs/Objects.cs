// Stand-in for the Unity engine (UnityEngine.dll): objects, components, the transform hierarchy,
// prefab copies and the script lifecycle, as plain .NET data. No rendering, physics or animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object exists) { return Alive(exists); }
		public static bool operator ==(Object x, Object y)
		{
			if (!Alive(x) || !Alive(y)) return !Alive(x) && !Alive(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Engine.Copy(original, null); }
		/// <summary>
		/// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
		/// rotation; the position is set as the copy's local position.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, position); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Copy(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Copy(original, position); }

		public static void Destroy(Object obj)
		{
			if (!Alive(obj)) return;
			Engine.destroyQueue.Add(obj);
			if (!Engine.inFrame) Engine.inputDestroys = true;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			return Engine.SceneObjects(true).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool keepOnLoad, isAsset;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.roots.Add(this);
			foreach (var t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
		}
		internal GameObject(Transform t) { transform = t; Attach(t); }

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Wake(this);
		}
		internal void SetActiveRaw(bool value) { active = value; }
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform c in transform) c.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!Engine.loading) Engine.Wake(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return transform.GetComponents<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>By name (active objects only, as Unity) or by path; a leading '/' anchors it at a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/")) return Engine.FindPath(null, name, true)?.gameObject;
			return Engine.SceneObjects(true).FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return owner.components.Where(c => Alive(c)).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			return Engine.Tree(owner).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTrans;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTrans; } set { SetParent(value); } }
		public Vector3 position
		{
			// Only parent offsets are added here, unlike Unity, where parent rotation and scale
			// also change the world position.
			get { return parentTrans == null ? localPosition : parentTrans.position + localPosition; }
			set { localPosition = parentTrans == null ? value : value - parentTrans.position; }
		}
		/// <summary>
		/// In this stub the rotation is just the local rotation, unlike Unity, which combines it
		/// with the parents' rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		/// <summary>
		/// This stub always gives (0, 0, 1), unlike Unity, where forward follows the transform's
		/// rotation.
		/// </summary>
		public Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTrans != null) parentTrans.children.Remove(this); else Engine.roots.Remove(gameObject);
			parentTrans = parent;
			if (parent != null) parent.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
			if (worldPositionStays) position = world;
			Engine.Wake(gameObject);
		}
		public Transform GetChild(int index) { return children[index]; }
		public void SetAsLastSibling() { if (parentTrans != null) { parentTrans.children.Remove(this); parentTrans.children.Add(this); } }
		public Transform Find(string name) { return Engine.FindPath(this, name, false); }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// This stub's Rotate does nothing, unlike Unity, which turns the transform by the angle
		/// around the axis.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) { }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, anchoredPosition, offsetMin, offsetMax, sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				Engine.Wake(gameObject);
			}
		}
		public bool isActiveAndEnabled { get { return on && Alive(this) && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public class CustomYieldInstruction : YieldInstruction { public virtual bool keepWaiting { get { return false; } } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;     // started in this frame: resumed from the next one
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine, frame = Time.frameCount };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	/// <summary>Marks a remote procedure (PUN classic uses this legacy attribute).</summary>
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
}
