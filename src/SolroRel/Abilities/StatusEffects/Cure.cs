/*
 * One-shot effect that, when applied, removes the target's status effects of cureType and then
 * removes itself.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Cure : StatusEffect
	{
		protected StatusEffectID cureType;

		public Cure(ICombatObject source, StatusEffectID cureType) : base(source)
		{
			this.cureType = cureType;
		}

		public override StatusEffectID ID { get { return StatusEffectID.Cure; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return 0; } }
		/// <summary>
		/// Joins the ID and the cured type, so curing a type named X gives "CureX".
		/// </summary>
		public override string Name { get { return string.Format("{0}{1}", ID, cureType); } }
		public override string Description { get { return string.Format("Remove all debuffs of type {0}.", cureType); } }

		protected override void OnApply()
		{
			// This call removes by ID; the next one removes this instance.
			target.Status.RemoveStatusEffect(this.cureType);
			target.Status.RemoveStatusEffect(this);
		}
	}
}
