// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public abstract class UnityEventBase
	{
		protected List<Delegate> _calls = new List<Delegate>();

		public void RemoveAllListeners()
		{
			_calls.Clear();
		}

		protected void AddCall(Delegate call)
		{
			_calls.Add(call);
		}

		/// <summary>
		/// A copy with the listeners the editor keeps: methods of engine objects, each called on the object
		/// that retarget gives.
		/// </summary>
		internal UnityEventBase CopyKept(Func<Object, object> retarget)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy._calls = _calls.Where(c => c.Target is Object)
				.Select(c => Delegate.CreateDelegate(c.GetType(), retarget((Object)c.Target), c.Method)).ToList();
			return copy;
		}

		/// <summary>A copy, so listeners may add or remove listeners while the event runs.</summary>
		protected Delegate[] Calls()
		{
			return _calls.ToArray();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in Calls())
				((UnityAction)call)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
	}
}
