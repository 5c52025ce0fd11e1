// Small helpers the scene builders use to make objects, widgets and placeholder art.
using UnityEngine;
using UnityEngine.UI;

static class Build
{
	/// <summary>A UI object (RectTransform) under the parent; inactive when asked.</summary>
	public static GameObject Go(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}
	public static GameObject Go(string name, GameObject parent, bool active = true) { return Go(name, parent ? parent.transform : null, active); }

	public static T Add<T>(string name, Transform parent) where T : Component { return Go(name, parent).AddComponent<T>(); }
	public static T Add<T>(string name, GameObject parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

	public static Text Text(string name, GameObject parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button with a label, its OnClick wired as the scene's inspector would.</summary>
	public static Button Button(string name, GameObject parent, Object target, string method, object argument = null, string label = null)
	{
		var b = Add<Button>(name, parent);
		if (target) b.onClick.AddPersistent(target, method, argument);
		if (label != null) Text("Text", b.gameObject, label);
		return b;
	}

	public static InputField Input(string name, GameObject parent)
	{
		var f = Add<InputField>(name, parent);
		Text("Placeholder", f.gameObject);
		return f;
	}

	/// <summary>An asset: kept outside the scene, copied by Instantiate.</summary>
	public static GameObject Prefab(string name) { return Engine.Asset(Go(name, (Transform)null)); }

	public static Sprite Sprite(string name) { return new Sprite(name); }
	public static AudioClip Clip(string name) { return new AudioClip(name); }
}
