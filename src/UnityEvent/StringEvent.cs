using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	///   Event class that contains a string
	/// </summary>
	[Serializable]
	public class StringEvent : UnityEvent<string>
	{
	}
}
