/*
 * Lists the kinds of tile effect; Fire is its only member.
 */
namespace SolroRel.Abilities.TileEffects {
	public enum TileEffectID {
		Fire
	}
}
