/*
 * Callback type receiving the combat object that has spawned.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void UnitHasSpawned (ICombatObject combatObject);
}
