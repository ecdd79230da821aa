/*
 * Callback type receiving the damaged combat object; no damage amount is passed.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitReceivedDamage ( ICombatObject combatObject );
}
