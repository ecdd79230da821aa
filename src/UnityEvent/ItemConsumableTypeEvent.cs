using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for consumable item type (Loot.ItemType, Loot.Consumables.ConsumableType)
	/// </summary>
	[Serializable]
	public class ItemConsumableTypeEvent : UnityEvent<Loot.ItemType, Loot.Consumables.ConsumableType>
	{
	}
}
