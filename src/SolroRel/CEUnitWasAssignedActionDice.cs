/*
 * Callback type receiving a combat object and its assigned die face.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitWasAssignedActionDice( ICombatObject combatObject, ActionDiceFace actionDice );
}
