using SolroRel.Combat;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects {
	/// <summary>
	/// Burns whatever stands on its square each round, for its duration in rounds.
	/// </summary>
	public class TileEffect : ITileEffect {
		private readonly ICombatObject _source;
		private readonly TileEffectID _id;
		private readonly int _power;
		private int _life;

		public TileEffect(ICombatObject source, TileEffectID id, int power, int duration) {
			_source = source;
			_id = id;
			_power = power;
			_life = duration;
		}

		public string Name {
			get {
				return string.Format("{0}{1}", _id, _power);
			}
		}

		public string Description {
			get {
				return string.Format("Deal <color=#800000>{0}</color> Damage to whatever stands here every round. Lasts {1} more round(s).", _power, _life);
			}
		}

		public Sprite Sprite {
			get {
				return IconManager.GetIcon(IconID.Fire);
			}
		}

		/// <summary>
		/// The damage is queued as a direct action; the effect leaves the square once its life runs
		/// out.
		/// </summary>
		public void UpdateEffect(ISquareScript square) {
			if (square.IsOccupied)
				CombatController.AddDirectAction(_source, square.OccupyingObject, new DirectActionData(Name, -_power, 0, 0));

			_life--;
			if (_life <= 0)
				square.ClearTileEffect();
		}
	}
}
