/*
 * State effect that marks a fleeing unit and carries no stat changes.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Scatter : StatusEffect {
		public Scatter(ICombatObject source, Sprite sprite) : base(source) {
			life = 0;
			// Being persistent with life 0 means Tick never counts it down or expires it, and
			// removedOnRoundEnd false keeps it flagged to survive round end, so it stays until
			// removed directly.
			persistent = true;
			hidden = false;
			muted = true;
			removedOnRoundEnd = false;
			hasTickEffect = false;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Scatter;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.State;
			}
		}

		public override int Power {
			get {
				return 0;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}", ID);
			}
		}

		public override string Description {
			get {
				return string.Format("This unit is fleeing towards the nearest Squad Leader!");
			}
		}
	}
}
