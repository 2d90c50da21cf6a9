/*
 * Base popup that shows through a CanvasGroup and an optional open/close motion. When there is a
 * motion, Close only starts it, and AfterMotion later hides the group and deactivates the popup.
 * Without one, Close deactivates the popup at once.
 */
using UnityEngine;

public class MotionPopupController : PopupController
{
	public EMOpenCloseMotion motion;
	public CanvasGroup group;

	public override void Show()
	{
		base.Show();
		// A CanvasGroup on this object takes precedence, and the group field is used only when
		// none is attached.
		var grp = GetComponent<CanvasGroup>();
		if(!grp && group)
		{
			grp = group;
		}

		grp.alpha = 1f;
		grp.blocksRaycasts = true;

		if(motion)
		{
			motion.Open(false);
		}
	}

	public override void Close()
	{
		if(motion)
		{
			motion.Close();
		}
		else
		{
			base.Close();
		}
	}

	public void AfterMotion()
	{
		var grp = GetComponent<CanvasGroup>();
		if(!grp && group)
		{
			grp = group;
		}

		grp.alpha = 0f;
		grp.blocksRaycasts = false;

		base.Close();
	}
}
