/*
 * Names two visual effect kinds: SmokePuffGround and Soul.
 */
namespace SolroRel.Combat {
	public enum VFXType {
		SmokePuffGround,
		Soul
	}
}
