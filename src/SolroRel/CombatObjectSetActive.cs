/*
 * Callback type receiving the combat object that was set active.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CombatObjectSetActive(ICombatObject combatObject);
}
