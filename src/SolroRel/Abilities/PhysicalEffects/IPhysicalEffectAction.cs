/*
 * Contract for resolving a physical effect against a combat action.
 */
using SolroRel.Combat;

namespace SolroRel.Abilities.PhysicalEffects {
	public interface IPhysicalEffectAction {
		void Resolve(CombatAction combatAction);
	}
}
