/*
 * Debuff that damages per action taken rather than per round: HostCompletedAction reaches
 * OnHostAction, which queues minus the damage as a direct action from source to target.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Poison : StatusEffect {
		protected int damage = 1;

		public Poison(ICombatObject source, int damage, int duration, Sprite sprite) : base(source) {
			this.damage = damage;
			life = duration;
			hasTickEffect = true;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Poison;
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
				return string.Format("Deal <color=#800000>{0}</color> Damage to target every time an action is performed. Lasts {1}.", damage, durationText);
			}
		}

		protected override void OnApply() { }

		protected override void OnHostAction() {
			// These calls stop once the effect has expired, because the base guard checks the
			// expired flag; life still counts down by rounds through Tick.
			CombatController.AddDirectAction(source, target, new DirectActionData(Name, -damage, 0, 0));
		}
	}
}
