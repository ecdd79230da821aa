/*
 * Callback type receiving the used consumable and its target unit script.
 */
using Loot.Consumables;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel
{
	public delegate void ConsumableWasUsed(ConsumableItemData usedConsumable, IUnitScript targetUnit);
}
