/*
 * One-shot buff: on apply it clears every debuff from the target and then takes itself out of the
 * status list, so it does its work once and never stays. Power is 0.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Remedy : StatusEffect {

		public Remedy(ICombatObject source) : base(source) { }

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Remedy;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Buff;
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
				return string.Format("Remove all debuffs.");
			}
		}

		protected override void OnApply() {
			target.Status.RemoveAllDebuffs();
			target.Status.RemoveStatusEffect(this);
		}
	}
}
