/*
 * Callback type receiving the combat object that was set inactive.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CombatObjectSetInactive(ICombatObject combatObject);
}
