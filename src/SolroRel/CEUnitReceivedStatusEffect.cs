/*
 * Callback type receiving a combat object and the status effect it received.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;

namespace SolroRel {
	public delegate void CEUnitReceivedStatusEffect ( ICombatObject combatObject, IStatusEffect statusEffect );
}
