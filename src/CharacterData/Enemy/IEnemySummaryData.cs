/*
 * Extends the unit summary contract with faction, level and rank getters.
 */
using SolroRel;
using SolroRel.Units;

namespace CharacterData.Enemy {
	public interface IEnemySummaryData : Unit.ISummaryData {
		Faction Faction { get; }
		int Level { get; }
		UnitRank Rank { get; }
	}
}
