using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	///   Event class that contains an items type
	/// </summary>
	[Serializable]
	public class ItemTypeEvent : UnityEvent<Loot.ItemType>
	{
	}
}
