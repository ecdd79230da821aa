/*
 * Callback type receiving the combat object removed from the game.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitWasRemovedFromGame(ICombatObject combatObject);
}
