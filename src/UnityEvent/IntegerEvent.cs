using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	///   Event class that contains an integer
	/// </summary>
	[Serializable]
	public class IntegerEvent : UnityEvent<int>
	{
	}
}
