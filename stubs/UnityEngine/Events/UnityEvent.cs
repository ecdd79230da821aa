// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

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

		protected void RemoveCall(Delegate call)
		{
			_calls.RemoveAll(c => c.Equals(call));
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
		public void RemoveListener(UnityAction call) { RemoveCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in Calls())
				((UnityAction)call)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Calls())
				((UnityAction<T0>)call)(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (Delegate call in Calls())
				((UnityAction<T0, T1>)call)(arg0, arg1);
		}
	}
}
