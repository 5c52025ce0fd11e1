// Stand-ins for two plug-ins the scripts call (iTween's MoveTo and the CameraFade fader), and for
// namespaces the scripts only import (UnityEngine.SceneManagement, UnityEngineInternal,
// ElsazaUnity.ClassUtil): one small type each, as a using line needs.
using UnityEngine;

/// <summary>Moves an object to a position over the given time, one step a frame.</summary>
public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		if (time <= 0) { target.transform.position = position; return; }
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.position; tween.to = position; tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = elapsed >= duration ? 1 : elapsed / duration;
		transform.position = from + (to - from) * k;
		if (k >= 1) Destroy(this);
	}
}

/// <summary>A full-screen colour fade: visual only, so nothing is shown here.</summary>
public static class CameraFade
{
	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay) { }
}

namespace UnityEngine.SceneManagement { public struct Scene { public string name; } }
namespace UnityEngineInternal { public enum TypeInferenceRules { TypeReferencedByFirstArgument } }
namespace ElsazaUnity.ClassUtil { public static class ClassUtilInfo { } }
