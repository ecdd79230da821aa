using System.Collections.ObjectModel;
using CharacterData.Ability;

namespace Loot {
	/// <summary>
	/// This is an item with abilities
	/// </summary>
	public interface ILootAbilities {
		/// <summary>
		/// Abilities the item grants.
		/// </summary>
		ReadOnlyCollection<IAbilityData> Abilities { get; }
	}
}
