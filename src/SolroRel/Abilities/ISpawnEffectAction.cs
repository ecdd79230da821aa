/*
 * Spawn effect that names an enemy summary and resolves against a source and an array of squares.
 */
using CharacterData.Enemy;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities {
	public interface ISpawnEffectAction {
		IEnemySummaryData MonsterSummaryData { get; }

		void Resolve ( ICombatObject source, ISquareScript[] squares );
	}
}
