/*
 * Callback type receiving the consumable item data made active.
 */
using Loot.Consumables;

namespace SolroRel
{
	public delegate void ConsumableSetActive(ConsumableItemData activeConsumable);
}
