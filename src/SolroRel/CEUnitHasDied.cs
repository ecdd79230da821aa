/*
 * Callback type receiving the combat object that has died.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitHasDied(ICombatObject combatObject);
}
