// Stand-in for the UI motion asset's EMOpenCloseMotion: no animation; Open shows its object and
// Close hides it, each raising its start and end events; closes itself after autoCloseDelay
// seconds when that is set.
using UnityEngine;
using UnityEngine.Events;

public class EMOpenCloseMotion : MonoBehaviour
{
	public UnityEvent onOpenStart = new UnityEvent();
	public UnityEvent onOpenEnd = new UnityEvent();
	public UnityEvent onCloseStart = new UnityEvent();
	public UnityEvent onCloseEnd = new UnityEvent();
	public float autoCloseDelay;

	public void Open(bool instant)
	{
		onOpenStart.Invoke();
		gameObject.SetActive(true);
		onOpenEnd.Invoke();
		if (autoCloseDelay > 0f)
		{
			Invoke("Close", autoCloseDelay);
		}
	}

	public void Close()
	{
		onCloseStart.Invoke();
		gameObject.SetActive(false);
		onCloseEnd.Invoke();
	}
}
