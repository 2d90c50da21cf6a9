/*
 * Tells whether a screen point lies over a UI element, and ignores hits on Text components so that
 * labels alone don't count. The first overload raycasts through the current EventSystem at the
 * mouse position. The second uses only the given canvas's GraphicRaycaster at the given point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public static class InputHelper
{
	public static bool IsPointerOverUIObject()
	{
		var eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		var results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		var filtered = results.Where(r => r.gameObject.GetComponent<Text>() == null);

		return filtered.Any();
	}

	public static bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
	{
		var eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = screenPosition;

		// The canvas must carry a GraphicRaycaster, or the Raycast call below runs on null.
		GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();

		List<RaycastResult> results = new List<RaycastResult>();
		uiRaycaster.Raycast(eventDataCurrentPosition, results);

		var filtered = results.Where(r => r.gameObject.GetComponent<Text>() == null);

		return filtered.Any();
	}
}
