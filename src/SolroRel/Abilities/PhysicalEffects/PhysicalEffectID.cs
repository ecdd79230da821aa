/*
 * Lists the physical effect kinds, from Push through Teleport.
 */
namespace SolroRel.Abilities.PhysicalEffects {
	public enum PhysicalEffectID {
		Push,
		Pull,
		Swap,
		Leap,
		Teleport
	}
}
