/*
 * Mutable data for one combat action: source, power, ability type, targets, armor and block
 * switches, and a forced aggro amount. Targets can be set whole through ValidTargets, extended
 * with AddTarget and tested with CanTarget.
 */
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities {
	public interface ICombatActionData {
		string Name { get; set; }
		ICombatObject Source { get; set; }
		int Power { get; set; }
		AbilityType AbilityType { get; set; }
		ValidTargets ValidTargets { get; set; }
		bool IgnoreArmor { get; set; }
		bool CanBeBlocked { get; set; }
		int ForcedAggro { get; set; }

		bool CanTarget(ValidTargets target);
		void AddTarget(ValidTargets target);
	}
}
