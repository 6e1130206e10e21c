// Stand-in for Unity's UI, event and analytics modules (UnityEngine.UI, .Events, .EventSystems,
// .Analytics). Nothing is drawn: components keep their values; events call their listeners;
// analytics calls are printed. Not Unity: a plain replacement that lets the game's scripts run.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		/// <summary>Sprites have no pixel size here, so the size stays as it is.</summary>
		public void SetNativeSize() { }
	}

	public class Mask : Behaviour { }

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		/// <summary>False when this is off, or a CanvasGroup above it blocks interaction.</summary>
		public bool IsInteractable()
		{
			if (!interactable || !isActiveAndEnabled)
				return false;
			// Every CanvasGroup up to the root counts here, while Unity stops at a group marked to
			// ignore parent groups.
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
					return false;
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; set; }
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is ignored, while Unity keeps it on the event data.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult { }

	public class PointerEventData : BaseEventData
	{
		public bool eligibleForClick, dragging, useDragThreshold;
		public Vector2 delta, pressPosition;
		public RaycastResult pointerPressRaycast;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class BaseInputModule : MonoBehaviour { }

	public class TouchInputModule : BaseInputModule { }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerDownHandler> pointerDownHandler
		{
			get { return (handler, data) => handler.OnPointerDown((PointerEventData)data); }
		}

		/// <summary>
		/// Runs the event on the first object, from root upwards, with an active handler; returns
		/// that object, or null.
		/// </summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			for (Transform t = root.transform; t != null; t = t.parent)
			{
				List<T> handlers = t.gameObject.components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();
				foreach (T handler in handlers)
					functor(handler, eventData);
				if (handlers.Count > 0)
					return t.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum Gender { Male, Female, Unknown }

	public static class Analytics
	{
		public static void SetUserGender(Gender gender) { Debug.Log("[Analytics] user gender " + gender); }

		public static void SetUserId(string userId) { Debug.Log("[Analytics] user id " + userId); }

		/// <summary>
		/// Returns nothing, unlike Unity's, which returns an AnalyticsResult; every event is
		/// printed, whatever its number of fields.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("[Analytics] event " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}");
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			// receiptPurchaseData and signature are ignored; only product, amount and currency are
			// printed.
			Debug.Log("[Analytics] transaction " + productId + " " + amount + " " + currency);
		}
	}
}
