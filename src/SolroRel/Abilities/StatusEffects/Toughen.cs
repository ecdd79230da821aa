/*
 * Buff that raises max health once, on apply, by calling DirectHealthChange with a positive
 * healthMod taken straight from power. Power and Name report the same value, so power 3 gives
 * Toughen3 and a description reading 3. It defines no removal or expiry hooks.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Toughen : StatusEffect {
		public Toughen(ICombatObject source, int maxHealthIncrease, int duration, Sprite sprite) : base(source) {
			life = duration;
			healthMod = maxHealthIncrease;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Toughen;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Buff;
			}
		}

		public override int Power {
			get {
				return healthMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, healthMod);
			}
		}

		public override string Description {
			get {
				return string.Format("Increase <color=red>Max Health</color> by <color=#004d00>{0}</color> {1}", healthMod, durationText);
			}
		}

		protected override void OnApply() {
			target.DirectHealthChange(healthMod);
		}
	}
}
