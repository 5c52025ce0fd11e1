// The start: plays the engine's part. It registers the scenes, loads "Title", runs frames, and
// takes typed commands from standard input (the device and the screen, stood in for).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Engine.LoadScene("Title");
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Command(line.Trim(), Console.Out)) break;
		}
		return 0;
	}

	/// <summary>Runs one typed command, then a frame; false on quit.</summary>
	public static bool Command(string line, System.IO.TextWriter screen)
	{
		var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string arg = parts.Length > 1 ? parts[1] : "";
		GameObject target = parts.Length > 1 ? Find(parts[1]) : null;
		switch (parts[0])
		{
			case "quit": return false;
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return !Engine.QuitRequested;
			case "show": Show(screen); return true;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, out key)) { screen.WriteLine("no such key: " + arg); return true; }
				Input.Press(key);
				break;
			case "click": case "hover": case "drag": case "type": case "slider":
				if (!target) { screen.WriteLine("nothing active at " + arg); return true; }
				if (parts[0] == "type" && !target.GetComponent<InputField>() || parts[0] == "slider" && !target.GetComponent<Slider>())
				{
					screen.WriteLine("no " + (parts[0] == "type" ? "InputField" : "Slider") + " at " + arg);
					return true;
				}
				if (parts[0] == "click") Pointer.Click(target);
				else if (parts[0] == "hover") Pointer.Hover(target);
				else if (parts[0] == "drag") Pointer.Drag(target, Vector2.zero, new Vector2(10, -10));
				else if (parts[0] == "type") target.GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
				else target.GetComponent<Slider>().value = float.Parse(parts[2], CultureInfo.InvariantCulture);
				break;
			default: screen.WriteLine("unknown command: " + parts[0]); return true;
		}
		Engine.Frame();
		return !Engine.QuitRequested;
	}

	/// <summary>The screen: every active object that carries text, with its path (a field's text once, where it shows).</summary>
	public static void Show(System.IO.TextWriter screen)
	{
		foreach (var b in Engine.AllBehaviours(true))
		{
			string text = b is Text t ? t.text : b is InputField f && !f.textComponent ? f.text : null;
			if (!string.IsNullOrEmpty(text)) screen.WriteLine(Path(b.transform) + ": " + text.Replace("\r", "").Replace("\n", "\\n"));
		}
	}

	/// <summary>The path `show` prints: "[n]" marks the n-th of several active siblings of one name.</summary>
	public static string Path(Transform t)
	{
		var siblings = t.parent ? t.parent.Cast<Transform>() : Engine.Roots.Select(g => g.transform);
		int n = siblings.Where(s => s.name == t.name && s.gameObject.activeInHierarchy).ToList().IndexOf(t);
		return (t.parent ? Path(t.parent) : "") + "/" + t.name + (n > 0 ? "[" + n + "]" : "");
	}

	/// <summary>The active object at a path as `show` prints it.</summary>
	public static GameObject Find(string path)
	{
		Transform found = null;
		foreach (var part in path.Trim('/').Split('/'))
		{
			int n = 0, open = part.LastIndexOf('[');
			string name = part;
			if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n)) name = part.Substring(0, open);
			var level = found ? found.Cast<Transform>() : Engine.Roots.Select(g => g.transform);
			found = level.Where(t => t.name == name && t.gameObject.activeInHierarchy).Skip(n).FirstOrDefault();
			if (!found) return null;
		}
		return found.gameObject;
	}
}
