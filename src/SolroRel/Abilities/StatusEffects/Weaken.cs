/*
 * Debuff that lowers power, stored as a negative powerMod exposed through PowerModification, with
 * no hooks. Power returns the value unflipped, so a factory power of 2 gives Power -2 and Name
 * Weaken-2, while the description negates it to read 2.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Weaken : StatusEffect {
		public Weaken(ICombatObject source, int powerReduction, int duration, Sprite sprite) : base(source) {
			life = duration;
			powerMod = powerReduction;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Weaken;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return powerMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Decrease <color=yellow>Power</color> by <color=#800000>{0}</color> {1}.", -powerMod, durationText);
			}
		}
	}
}
