using System;

namespace Loot {
	/// <summary>
	/// The kinds of items
	/// </summary>
	[Flags]
	public enum ItemType {
		/// <summary>
		/// Flags powers of two, so a mask like Weapon|Armor = 6 can match several types.
		/// </summary>
		Consumable = 1,
		Weapon = 2,
		Armor = 4,
		Crystal = 8,
		Trinket = 16,
		Backpack = 32
	}
}
