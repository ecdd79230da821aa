/*
 * Common read-only item data; Rarity is nullable, so an item may have no rarity.
 */
using UnityEngine;

namespace Loot {
	public interface ILoot {
		string Description { get; }
		Sprite Image { get; }
		int Level { get; }
		string Name { get; }
		LootRarity? Rarity { get; }
		ItemType Type { get; }
		string UniqueIdentifier { get; }
	}
}
