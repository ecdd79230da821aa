/*
 * Contract for resolving a tile effect from a source onto board squares.
 */
using SolroRel.Units;

namespace SolroRel.Abilities.TileEffects {
	public interface ITileEffectAction {
		void Resolve(ICombatObject source, ISquareScript[] squares);
	}
}
