using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for profile (DataStorage.Profile)
	/// </summary>
	[Serializable]
	public class ProfileEvent : UnityEvent<DataStorage.Profile>
	{
	}
}
