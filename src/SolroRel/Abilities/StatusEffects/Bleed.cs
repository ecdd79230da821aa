/*
 * Debuff that damages its target per move rather than per round: each completed host move reaches
 * OnHostMove, which queues a direct action from source to target carrying minus the damage. The
 * move distance is ignored, so a one-tile move and a five-tile move cost the same.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Bleed : StatusEffect {
		protected int damage = 1;

		public Bleed(ICombatObject source, int damage, int duration, Sprite sprite) : base(source) {
			this.damage = damage;
			// life still counts down through the base Tick, so the bleeding ends after that many
			// rounds however many moves happen.
			life = duration;
			hasTickEffect = true;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Bleed;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return damage;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, damage);
			}
		}

		public override string Description {
			get {
				return string.Format("Deal <color=red>{0}</color> Damage to target every time a move is performed. Lasts {1}.", damage, durationText);
			}
		}

		protected override void OnHostMove(int distance) {
			CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage, 0, 0));
		}
	}
}
