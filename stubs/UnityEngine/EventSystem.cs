// Stand-in for Unity's EventSystem (UnityEngine.UI) with the graphic raycaster of a Screen Space - Overlay
// canvas: a UI element's world position is a screen pixel, and its RectTransform's rect (times its scale) is
// the area it covers. The first finger presses the topmost Selectable under it (the one made last) and sends
// it IPointerDownHandler; lifting the finger over the same one clicks it: a Button's onClick, a Toggle's switch.
// A pressed Slider follows the finger along its direction within its rect. A press selects the InputField under
// it (or none), and the host types into the selected one.
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		Selectable pressed;
		InputField selected;

		void Update()
		{
			if (Input.touchCount == 0) return;
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				pressed = Raycast(touch.position);
				selected = pressed != null && pressed.interactable ? pressed as InputField : null;
				if (pressed == null) return;
				var data = new PointerEventData { position = touch.position, pointerId = touch.fingerId };
				foreach (var handler in pressed.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
				Slide(touch.position);
			}
			else if (touch.phase == TouchPhase.Moved) Slide(touch.position);
			else if (touch.phase == TouchPhase.Ended && pressed != null)
			{
				Selectable target = pressed;
				pressed = null;
				if (target != Raycast(touch.position) || !target.interactable) return;
				var button = target as Button;
				if (button != null) button.onClick.Invoke();
				var toggle = target as Toggle;
				// A toggle group that may not be switched off keeps its toggle on.
				if (toggle != null && !(toggle.isOn && toggle.group != null && !toggle.group.allowSwitchOff)) toggle.isOn = !toggle.isOn;
			}
		}

		/// <summary>A pressed slider takes the value at the finger's place along its rect: min at one end, max at the other.</summary>
		void Slide(Vector2 point)
		{
			var slider = pressed as Slider;
			if (slider == null || !slider.interactable) return;
			var rt = (RectTransform)slider.transform;
			Vector3 p = rt.position, s = rt.lossyScale;
			Rect r = rt.rect;
			float t = slider.direction == Slider.Direction.BottomToTop
				? ((point.y - p.y) / s.y - r.yMin) / r.height
				: ((point.x - p.x) / s.x - r.xMin) / r.width;
			slider.value = Mathf.Lerp(slider.minValue, slider.maxValue, t);
		}

		/// <summary>Text typed on the keyboard goes to the selected input field, if it is still there.</summary>
		internal static void Type(string text)
		{
			var system = FindObjectOfType<EventSystem>();
			if (system != null && system.selected != null && system.selected.gameObject.activeInHierarchy) system.selected.text += text;
		}

		static Selectable Raycast(Vector2 point)
		{
			return Object.FindObjectsOfType<Selectable>().LastOrDefault(s => s.enabled && Covers(s.transform as RectTransform, point));
		}

		static bool Covers(RectTransform rt, Vector2 point)
		{
			if (rt == null) return false;
			Vector3 p = rt.position, s = rt.lossyScale;
			if (s.x == 0f || s.y == 0f) return false;
			return rt.rect.Contains(new Vector2((point.x - p.x) / s.x, (point.y - p.y) / s.y));
		}
	}
}
