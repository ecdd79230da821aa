/*
 * Buff that purges and blocks one status-effect ID given as immuneType. The constructor records
 * that ID in the base immunities list, which is exposed as a copy, and OnApply removes any
 * existing effect with that ID from the target.
 */
using SolroRel.Combat;
using SolroRel.Units;
using SolroRel.UI;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Immune : StatusEffect {
		protected StatusEffectID immuneType;

		public Immune(ICombatObject source, StatusEffectID immuneType, int duration) : base(source) {
			this.immuneType = immuneType;
			life = duration;
			immunities.Add(immuneType);
			// Must follow the immuneType assignment, because GetImmuneSprite switches on it;
			// Bleed, Fire and Poison get their own icons and every other ID gets the generic one.
			sprite = GetImmuneSprite();
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Immune;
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
				return string.Format("{0}{1}", ID, immuneType);
			}
		}

		public override string Description {
			get {
				return string.Format("Remove all debuffs of type {0} and become immune to them {1}.", immuneType, durationText);
			}
		}

		private Sprite GetImmuneSprite() {
			switch (immuneType) {
			case StatusEffectID.Bleed:
				return IconManager.GetIcon(IconID.BleedNullify);
			case StatusEffectID.Fire:
				return IconManager.GetIcon(IconID.FireNullify);
			case StatusEffectID.Poison:
				return IconManager.GetIcon(IconID.PoisonNullify);
			default:
				return IconManager.GetIcon(IconID.Nullify);
			}
		}

		protected override void OnApply() {
			target.Status.RemoveStatusEffect(immuneType);
		}
	}
}
