/*
 * Callback type receiving a unit script and its current aggro as int.
 */
using SolroRel.Units;

namespace SolroRel
{
	public delegate void CEUnitGainedAggro (IUnitScript unitScript, int currentAggro);
}
