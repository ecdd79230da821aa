/*
 * Callback type receiving the combat object whose activation has ended.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitActivationHasEnded ( ICombatObject combatObject );
}
