// Stand-in for UnityEngine.UI: the graphics and controls the game sets, with the screen rectangle
// that raycasts test.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Rect screenRect;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float maxValue = 1f;
		public float value;
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
	}

	/// <summary>Hits the active, enabled graphics under its canvas whose screen rectangle holds the point.</summary>
	public class GraphicRaycaster : MonoBehaviour
	{
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			resultAppendList.AddRange(GetComponentsInChildren<Graphic>()
				.Where(g => g.enabled && g.gameObject.activeInHierarchy && g.screenRect.Contains(eventData.position))
				.Select(g => new RaycastResult { gameObject = g.gameObject }));
		}
	}
}
