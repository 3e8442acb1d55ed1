// Stand-in for UnityEngine.UI's Selectable, ColorBlock, Button, Toggle, Slider and Scrollbar (engine not available here): they keep their values and raise their events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) };
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick { get; set; } = new UnityEvent();

		// A left click presses the button.
		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		bool on;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		public bool isOn
		{
			get { return on; }
			set
			{
				if (value == on) return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}

		// A click flips the toggle, as the engine's toggle does.
		public void OnPointerClick(PointerEventData eventData)
		{
			// Any mouse button flips the toggle here, while Unity's toggle reacts only to the left
			// button.
			if (interactable && isActiveAndEnabled) isOn = !isOn;
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float min, max = 1f, current;
		bool whole;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue { get { return min; } set { min = value; Set(current); } }
		public float maxValue { get { return max; } set { max = value; Set(current); } }
		public bool wholeNumbers { get { return whole; } set { whole = value; Set(current); } }
		public float value { get { return current; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, min, max);
			if (whole) v = (float)System.Math.Round(v);
			if (v == current) return;
			current = v;
			onValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		float theValue, theSize = 0.2f;

		/// <summary>
		/// Setting the value raises no event here, unlike Unity's Scrollbar, which invokes
		/// onValueChanged.
		/// </summary>
		public float value { get { return theValue; } set { theValue = Mathf.Clamp01(value); } }
		public float size { get { return theSize; } set { theSize = Mathf.Clamp01(value); } }
	}
}
