/*
 * Ability speed phases: Instant 0, Interrupt 1, Normal 2, Response 3.
 */
namespace SolroRel.Abilities {
	public enum CombatPhase {
		Instant = 0,
		Interrupt,
		Normal,
		Response
	}
}
