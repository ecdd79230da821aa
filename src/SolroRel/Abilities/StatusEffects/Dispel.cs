/*
 * One-shot debuff: on apply it strips every buff from the target's status list and then removes
 * itself, so it never lingers. Power is 0 and Name is the bare ID.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Dispel : StatusEffect {

		public Dispel(ICombatObject source) : base(source) { }

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Dispel;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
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
				return string.Format("Remove all buffs.");
			}
		}

		protected override void OnApply() {
			target.Status.RemoveAllBuffs();
			target.Status.RemoveStatusEffect(this);
		}
	}
}
