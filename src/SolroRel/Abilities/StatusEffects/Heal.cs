using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	/// <summary>
	/// Heal queues its healing as a direct action on apply and again on each tick but the last, so
	/// it heals once for every round of its duration.
	/// </summary>
	public class Heal : StatusEffect {
		protected int healing = 1;

		public Heal(ICombatObject source, int healing, int duration, Sprite sprite) : base(source) {
			this.healing = healing;
			life = duration;
			hasTickEffect = true;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Heal;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Buff;
			}
		}

		public override int Power {
			get {
				return healing;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, healing);
			}
		}

		public override string Description {
			get {
				return string.Format("Restore <color=#004d00>{0}</color> health on target every round. Lasts {1}.", healing, durationText);
			}
		}

		protected override void OnApply() {
			// Positive health in the direct action restores health; damage effects pass a negative
			// value instead.
			CombatController.AddDirectAction(source, target, new DirectActionData(Name, healing, 0, 0));
			// Removing a one-round heal right after applying keeps it from staying in the target's
			// status list.
			if (life <= 1)
				target.Status.RemoveStatusEffect(this);
		}

		protected override void OnTick() {
			if (life > 1)
				CombatController.AddDirectAction(source, target, new DirectActionData(Name, healing, 0, 0));
		}
	}
}
