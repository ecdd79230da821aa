/*
 * Picks a loot item given an item pack, a difficulty and an enemy rank.
 */
using DifficultySetting;
using ItemPack;
using SolroRel.Units;

namespace Loot {
	public interface ILootDrop {
		ILoot GetLootItem( ItemPack.ItemPack itemPack, Difficulty difficultySetting, UnitRank enemyRank );
	}
}
