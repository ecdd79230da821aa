/*
 * Debuff that lowers movement, held only as a negative moveMod exposed through
 * MovementModification, with no apply or removal hooks. Power negates it back, so a factory power
 * of 2 gives moveMod -2, Power 2 and Name Slow2.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Slow : StatusEffect {
		public Slow(ICombatObject source, int movementReduction, int duration, Sprite sprite) : base(source) {
			life = duration;
			moveMod = movementReduction;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Slow;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return -moveMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Decrease <color=green>Movement</color> by <color=#800000>{0}</color> {1}", -moveMod, durationText);
			}
		}
	}
}
