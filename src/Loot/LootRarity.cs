using System;

namespace Loot {
	/// <summary>
	/// The rarity of an item
	/// </summary>
	[Flags]
	public enum LootRarity {
		/// <summary>
		/// Flags values 1, 4 and 16; a mask like Common|Mystic = 17 selects both.
		/// </summary>
		Common = 1,
		Rare = 4,
		Mystic = 16
	}
}
