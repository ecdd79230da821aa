/*
 * Debuff that lowers block, held only as a negative blockMod exposed through BlockModification; it
 * has no hooks and changes nothing on apply. As with Break, Power and the description negate the
 * value, so a factory power of 1 reads as 1.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Charm : StatusEffect {
		public Charm(ICombatObject source, int blockAmount, int duration, Sprite sprite) : base(source) {
			life = duration;
			blockMod = blockAmount;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Charm;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return -blockMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Decrease <color=#808080ff>Block</color> by <color=#800000>{0}</color> {1}.", -blockMod, durationText);
			}
		}
	}
}
