// Stand-in for UnityEngine.EventSystems: ExecuteEvents to the enabled handlers, and the current
// EventSystem's raycasts through every active GraphicRaycaster.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		private void OnEnable()
		{
			current = this;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (var raycaster in Engine.Live().OfType<GraphicRaycaster>())
			{
				raycaster.Raycast(eventData, raycastResults);
			}
		}
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		/// <summary>Calls every enabled component on the object that implements T; true when there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = target.components.OfType<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
			foreach (var handler in handlers)
			{
				functor(handler, eventData);
			}

			return handlers.Length > 0;
		}

		/// <summary>Executes on the first object up the parent chain that handles T.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (var t = root.transform; t != null; t = t.parent)
			{
				if (Execute(t.gameObject, eventData, callbackFunction))
				{
					return t.gameObject;
				}
			}

			return null;
		}
	}
}
