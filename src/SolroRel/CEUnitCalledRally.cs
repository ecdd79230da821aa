/*
 * Callback type receiving the combat object that called a rally.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitCalledRally(ICombatObject combatObject);
}
