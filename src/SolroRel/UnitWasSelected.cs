/*
 * Callback type receiving the combat object that was selected.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void UnitWasSelected(ICombatObject combatObject);
}
