/*
 * Debuff that lowers the target's max armor once, when applied. The factory passes a negated
 * power, so armorMod is negative and Power flips it back: power 2 gives armorMod -2, Power 2, Name
 * Break2 and a description reading 2.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Break : StatusEffect {
		public Break(ICombatObject source, int armorReduction, int duration, Sprite sprite) : base(source) {
			life = duration;
			armorMod = armorReduction;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Break;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return -armorMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Decrease <color=#808080ff>Max Armor</color> by <color=#800000>{0}</color> {1}", -armorMod, durationText);
			}
		}

		protected override void OnApply() {
			target.DirectArmorChange(armorMod);
		}
	}
}
