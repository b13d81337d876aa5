// Stand-in for Unity's UI package (UnityEngine.UI), UnityEngine.Events and UnityEngine.EventSystems:
// components that keep their values, events that call their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A copy made by Instantiate calls the copies of the objects that the original's listeners call.</summary>
	internal interface IRemappedOnClone { object CloneFor(Func<object, object> map); }

	internal static class ListenerCopy
	{
		internal static void Copy<D>(List<D> from, List<D> to, Func<object, object> map) where D : Delegate
		{
			foreach (var l in from)
			{
				object target = map(l.Target);
				to.Add(target == l.Target ? l : (D)Delegate.CreateDelegate(typeof(D), target, l.Method));
			}
		}
	}

	[Serializable]
	public class UnityEvent : IRemappedOnClone
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		object IRemappedOnClone.CloneFor(Func<object, object> map)
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType());
			ListenerCopy.Copy(listeners, copy.listeners, map);
			return copy;
		}
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	[Serializable]
	public class UnityEvent<T0> : IRemappedOnClone
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		object IRemappedOnClone.CloneFor(Func<object, object> map)
		{
			var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
			ListenerCopy.Copy(listeners, copy.listeners, map);
			return copy;
		}
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public int pointerId;
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		/// <summary>The canvas alpha that CrossFadeAlpha heads for (the fade itself is art).</summary>
		public float alpha { get; private set; } = 1f;
		/// <summary>
		/// Sets alpha at once and ignores duration and ignoreTimeScale, while Unity's
		/// CrossFadeAlpha fades the canvas renderer's alpha over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public enum Direction { LeftToRight = 0, BottomToTop = 2 }
		float current;
		public Direction direction = Direction.LeftToRight;
		public float minValue = 0f, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
		/// <summary>Switches off every other live toggle of the group.</summary>
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			// sendCallback is ignored, so the other toggles always raise onValueChanged; Unity
			// skips those callbacks when it is false.
			foreach (var other in FindObjectsOfType<Toggle>()) if (other != toggle && other.group == this) other.isOn = false;
		}
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool on;
		public ToggleGroup group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn
		{
			get { return on; }
			// allowSwitchOff is never read, so the last toggle on in a group can be switched off
			// here, which Unity refuses when the group disallows switching off.
			set { if (on == value) return; on = value; if (value && group != null) group.NotifyToggleOn(this); onValueChanged.Invoke(value); }
		}
	}
}
