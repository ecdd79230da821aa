/*
 * One-shot damage debuff that acts entirely at apply time.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Wound : StatusEffect {
		protected int damage = 1;

		public Wound(ICombatObject source, int damage, int duration, Sprite sprite) : base(source) {
			this.damage = damage;
			life = duration;
			hasTickEffect = true;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Wound;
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
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Deal <color=#800000>{0}</color> Damage to target every round. Lasts {1}.", damage, durationText);
			}
		}

		protected override void OnApply() {
			// Queues minus the damage as a direct action and then removes itself, so duration and
			// hasTickEffect never come into play: a power of 3 yields exactly one hit of 3,
			// whatever the duration.
			CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage, 0, 0));
			target.Status.RemoveStatusEffect(this);
		}
	}
}
