using CharacterData.Effects;
using SolroRel.Units;

namespace SolroRel.Abilities.TileEffects {
	/// <summary>
	/// Lays a new tile effect of its data on each square, replacing the one there.
	/// </summary>
	public class TileEffectAction : ITileEffectAction {
		private readonly TileEffectData _tileEffectData;

		public TileEffectAction(TileEffectData tileEffectData) {
			_tileEffectData = tileEffectData;
		}

		public void Resolve(ICombatObject source, ISquareScript[] squares) {
			foreach (ISquareScript square in squares) {
				if (square != null)
					square.SetTileEffect(new TileEffect(source, _tileEffectData.EffectID, _tileEffectData.Power, _tileEffectData.Duration));
			}
		}
	}
}
