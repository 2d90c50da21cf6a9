/*
 * Shows or hides a popup by activating its controller's own game object.
 */
using UnityEngine;

public class PopupHandler : MonoBehaviour
{
	public PopupController popup;

	public void Show()
	{
		popup.gameObject.SetActive(true);
	}

	public void Hide()
	{
		popup.gameObject.SetActive(false);
	}
}
