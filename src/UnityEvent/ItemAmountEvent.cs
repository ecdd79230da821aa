using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	///   Event class that takes an item and an amount
	/// </summary>
	[Serializable]
	public class ItemAmountEvent : UnityEvent<Loot.LootItemData, int>
	{
	}
}
