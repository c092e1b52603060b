// Stand-in for the Unity engine, written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Keeps the selection; the host says whether the pointer is over UI.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		public GameObject firstSelectedGameObject;
		public bool pointerOverUI; // stand-in only

		// The most recently enabled one that is still active and enabled.
		public static EventSystem current
		{
			get
			{
				enabledSystems.RemoveAll(e => e == null || !e.isActiveAndEnabled);
				return enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null;
			}
		}

		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable()
		{
			enabledSystems.Remove(this);
			enabledSystems.Add(this);
		}

		void OnDisable() => enabledSystems.Remove(this);

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
		public bool IsPointerOverGameObject() => pointerOverUI;
		public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
		public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);

		// Calls the functor on each handler of the target, skipping disabled behaviours; nothing on an inactive object.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			bool handled = false;
			if (target == null || !target.activeInHierarchy)
			{
				return false;
			}
			foreach (Component c in target.GetComponents<Component>())
			{
				if (c is T handler && !(c is Behaviour b && !b.isActiveAndEnabled))
				{
					functor(handler, eventData);
					handled = true;
				}
			}
			return handled;
		}
	}
}
