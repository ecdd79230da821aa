/*
 * Debuff that deals damage each round through OnTick, which queues a direct action of minus the
 * damage from source to target.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Fire : StatusEffect {
		protected int damage = 1;

		public Fire(ICombatObject source, int damage, int duration, Sprite sprite) : base(source) {
			this.damage = damage;
			life = duration;
			hasTickEffect = true;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Fire;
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

		protected override void OnApply() { }

		/// <summary>
		/// The base Tick calls this before counting life down, so a duration of 3 deals damage on
		/// three ticks and expires on the third.
		/// </summary>
		protected override void OnTick() {
			CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage, 0, 0));
		}
	}
}
