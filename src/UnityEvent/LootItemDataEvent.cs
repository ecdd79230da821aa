using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	///   Event class that takes and items data
	/// </summary>
	[Serializable]
	public class LootItemDataEvent : UnityEvent<Loot.LootItemData>
	{
	}
}
