/*
 * Parameterless void callback type for skipping the dice phase.
 */
namespace SolroRel
{
	public delegate void SkippedDicePhase();
}
