/*
 * Buff that raises max armor by armorMod while active: OnApply adds the bonus, and both OnRemove
 * and OnExpire subtract it.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Shell : StatusEffect {
		public Shell(ICombatObject source, int armorBonus, int duration, Sprite sprite) : base(source) {
			life = duration;
			armorMod = armorBonus;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Shell;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Buff;
			}
		}

		public override int Power {
			get {
				return armorMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, armorMod);
			}
		}

		public override string Description {
			get {
				return string.Format("Increase <color=#808080ff>Max Armor</color> by <color=#004d00>{0}</color> {1}", armorMod, durationText);
			}
		}

		protected override void OnApply() {
			target.DirectArmorChange(armorMod);
		}

		protected override void OnRemove() {
			target.DirectArmorChange(-armorMod);
		}

		/// <summary>
		/// The base sets expired before removing an expiring effect, and Remove returns early once
		/// expired, so a bonus that runs out is undone once, here, and not again in OnRemove.
		/// </summary>
		protected override void OnExpire() {
			target.DirectArmorChange(-armorMod);
		}
	}
}
