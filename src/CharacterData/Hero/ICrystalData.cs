/*
 * Two nested read-only contracts: a crystal path pairs one color with a list of per-level entries,
 * and each level carries its own abilities, die faces and stats.
 */
using System.Collections.ObjectModel;
using CharacterData.Ability;
using SolroRel;

namespace CharacterData.Hero {
	public interface ICrystalLevelData {
		ReadOnlyCollection<IAbilityData> Abilities { get; }
		int Armor { get; }
		ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
		int Health { get; }
		int Level { get; }
		int Movement { get; }
	}

	public interface ICrystalPathData {
		CrystalColor CrystalColor { get; }

		ReadOnlyCollection<ICrystalLevelData> CrystalLevelData { get; }
	}
}
