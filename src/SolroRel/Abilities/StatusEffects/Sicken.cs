/*
 * Debuff that lowers max health once, on apply, by calling DirectHealthChange with healthMod. The
 * factory negates power, and unlike Break, Power here returns the stored value unflipped: power 2
 * gives healthMod -2, Power -2 and Name Sicken-2, while the description shows 2.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Sicken : StatusEffect {
		public Sicken(ICombatObject source, int maxHealthReduction, int duration, Sprite sprite) : base(source) {
			life = duration;
			healthMod = maxHealthReduction;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Sicken;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return healthMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Decrease <color=red>Max Health</color> by <color=#800000>{0}</color> {1}", -healthMod, durationText);
			}
		}

		protected override void OnApply() {
			target.DirectHealthChange(healthMod);
		}
	}
}
