/*
 * Base popup that shows or hides by toggling the popup object; subclasses override both methods.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
	public GameObject popup;

	public virtual void Close()
	{
		popup.SetActive(false);
	}

	public virtual void Show()
	{
		popup.SetActive(true);
	}

	public void ContactSupport()
	{
		Application.OpenURL("mailto:support@selrirex.example");
	}
}
