// Stand-in for Unity's UI (UnityEngine.UI), its event system (UnityEngine.EventSystems) and
// UnityEvent (UnityEngine.Events): widgets as data, selection and pointer events sent to handlers.
// Nothing is drawn. The host uses Pointer to click, hover and drag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A call set in the scene (the inspector's OnClick list): target, method name, optional argument. Copied with prefabs.</summary>
	public sealed class PersistentCall
	{
		public Object target;
		public string method;
		public string argument;
		public Object objectArgument;
	}

	public class UnityEvent
	{
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>For the host: what the scene's inspector would hold.</summary>
		public void AddPersistent(Object target, string method, object argument = null)
		{
			var call = new PersistentCall { target = target, method = method, objectArgument = argument as Object };
			if (argument != null && call.objectArgument == null) call.argument = Convert.ToString(argument, System.Globalization.CultureInfo.InvariantCulture);
			persistentCalls.Add(call);
		}
		public void Invoke()
		{
			foreach (var p in persistentCalls.ToList())
			{
				if (!p.target) continue;
				bool hasArg = p.argument != null || !ReferenceEquals(p.objectArgument, null);
				var m = p.target.GetType().GetMethods().First(x => x.Name == p.method && x.GetParameters().Length == (hasArg ? 1 : 0));
				object[] args = null;
				if (hasArg)
					args = new[] { p.argument == null ? p.objectArgument : Convert.ChangeType(p.argument, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
				try { m.Invoke(p.target, args); }
				catch (Exception e) { Debug.LogError(Engine.Unwrap(e)); }
			}
			foreach (var l in listeners.ToList()) l();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class AbstractEventData { }
	public class BaseEventData : AbstractEventData { }
	public class AxisEventData : BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position; }

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		static EventSystem instance;
		GameObject selected;
		public bool sendNavigationEvents = true;
		/// <summary>
		/// Created on first use here, so this is never null; Unity gives null when no EventSystem
		/// is active.
		/// </summary>
		public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } }
		internal static void Reset() { instance = null; }
		public GameObject currentSelectedGameObject { get { return selected ? selected : null; } }
		public void SetSelectedGameObject(GameObject selected)
		{
			if (this.selected == selected) return;
			// As Unity: OnDeselect while the old object is still the selected one, then the new one.
			var old = currentSelectedGameObject;
			if (old) foreach (var h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(new BaseEventData());
			this.selected = selected;
			if (selected) foreach (var h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData());
		}
	}

	/// <summary>For the host: the pointer, stood in for. Each call sends what a real pointer would.</summary>
	public static class Pointer
	{
		static GameObject hovered;

		public static void Click(GameObject go)
		{
			var ev = new PointerEventData { position = Input.mousePosition };
			var sel = go.GetComponent<UnityEngine.UI.Selectable>();
			EventSystem.current.SetSelectedGameObject(sel && sel.interactable ? go : null);
			foreach (var h in go.GetComponents<IPointerClickHandler>()) Call(() => h.OnPointerClick(ev));
			var button = go.GetComponent<UnityEngine.UI.Button>();
			if (button && button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
		}
		public static void Hover(GameObject go)
		{
			var ev = new PointerEventData { position = Input.mousePosition };
			if (hovered && hovered != go) foreach (var h in hovered.GetComponents<IPointerExitHandler>()) Call(() => h.OnPointerExit(ev));
			if (hovered != go && go) foreach (var h in go.GetComponents<IPointerEnterHandler>()) Call(() => h.OnPointerEnter(ev));
			hovered = go;
		}
		public static void Drag(GameObject go, Vector2 from, Vector2 to)
		{
			foreach (var h in go.GetComponents<IBeginDragHandler>()) Call(() => h.OnBeginDrag(new PointerEventData { position = from }));
			foreach (var h in go.GetComponents<IDragHandler>()) Call(() => h.OnDrag(new PointerEventData { position = to }));
		}
		static void Call(Action a)
		{
			try { a(); } catch (Exception e) { Debug.LogError(e); }
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic { public string text = ""; }
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		/// <summary>
		/// A plain field here; Unity clamps fillAmount to the range 0 to 1.
		/// </summary>
		public float fillAmount = 1;
	}

	public class Selectable : UIBehaviour { public bool interactable = true; }
	/// <summary>
	/// Implements no handler interfaces here, so a Submit key does nothing and only Pointer.Click
	/// calls onClick; Unity's Button handles pointer clicks and Submit itself.
	/// </summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	public class Slider : Selectable
	{
		float current;
		public float minValue, maxValue = 1;
		/// <summary>OnValueChanged as the scene wires it.</summary>
		public Events.UnityEvent onValueChanged = new Events.UnityEvent();
		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Max(minValue, Math.Min(maxValue, value));
				if (v == current) return;
				current = v;
				// Listeners get no argument here; Unity's Slider passes the new value to
				// onValueChanged.
				onValueChanged.Invoke();
			}
		}
	}
	public class InputField : Selectable
	{
		string current = "";
		/// <summary>Where the text shows, as Unity's InputField shows it (none: nowhere).</summary>
		public Text textComponent;
		public string text
		{
			get { return current; }
			// No value-changed event fires here, unlike Unity's InputField, which notifies its
			// listeners when the text changes.
			set { current = value ?? ""; if (textComponent) textComponent.text = current; }
		}
		public bool isFocused { get; private set; }
		/// <summary>
		/// Focus is set at once here; Unity's InputField becomes focused on its next update.
		/// </summary>
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
		/// <summary>
		/// Does nothing here; Unity moves the caret to the end of the text.
		/// </summary>
		public void MoveTextEnd(bool shift) { }
	}
	public class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor;
		public Vector2 effectDistance;
	}
	public class Outline : Shadow { }
}
