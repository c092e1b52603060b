// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// UI widgets keep their state; nothing is drawn.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A click counts only on an interactable, active and enabled button.
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled)
			{
				onClick.Invoke();
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();
		[SerializeField] float min, max = 1f, current;

		public float minValue
		{
			get => min;
			set
			{
				min = value;
				this.value = current;
			}
		}

		public float maxValue
		{
			get => max;
			set
			{
				max = value;
				this.value = current;
			}
		}

		// Clamped to minValue..maxValue; onValueChanged hears only real changes.
		public float value
		{
			get => current;
			set
			{
				float v = Mathf.Clamp(value, min, max);
				if (v != current)
				{
					current = v;
					onValueChanged.Invoke(v);
				}
			}
		}
	}
}
