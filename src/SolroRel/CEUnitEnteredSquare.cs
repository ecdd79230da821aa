/*
 * Callback type receiving a combat object and the square it entered.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitEnteredSquare(ICombatObject combatObject, ISquareScript squareScript);
}
