// Stand-in for UnityEngine.Events: UnityAction and UnityEvent's listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	/// <summary>
	/// Only runtime listeners are kept; there are none of the persistent listeners that Unity sets
	/// up in the Inspector.
	/// </summary>
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		/// <summary>A copy whose listeners are bound to the targets that retarget gives.</summary>
		internal abstract UnityEventBase CloneWith(Func<object, object> retarget);
	}

	public class UnityEvent : UnityEventBase
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (var listener in listeners.ToList())
			{
				listener();
			}
		}

		internal override UnityEventBase CloneWith(Func<object, object> retarget)
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType());
			copy.listeners.AddRange(listeners.Select(l => l.Target == null ? l
				: (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), retarget(l.Target), l.Method)));
			return copy;
		}
	}
}
