/*
 * Callback type receiving the combat object that was unselected.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void UnitWasUnselected(ICombatObject combatObject);
}
