/*
 * One-shot hidden buff that adds aggroAmount to a unit's aggro when applied and then removes
 * itself from the target's status.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Aggro : StatusEffect
	{
		protected int aggroAmount;

		public Aggro(ICombatObject source, int aggroAmount) : base(source)
		{
			this.aggroAmount = aggroAmount;
			hidden = true;
		}

		public override StatusEffectID ID { get { return StatusEffectID.Aggro; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return aggroAmount; } }
		/// <summary>
		/// Joins the ID and the amount, so an amount of 3 gives "Aggro3".
		/// </summary>
		public override string Name { get { return string.Format("{0}{1}", ID, aggroAmount); } }
		public override string Description { get { return string.Format("Increase <color=#ffa500ff>Aggro</color> by <color=#ffa500ff>{0}</color>.", aggroAmount); } }

		protected override void OnApply()
		{
			IUnitScript unit = target as IUnitScript;
			// A target that is not a unit gets no aggro change, but the effect is still removed on
			// the next line.
			if (unit != null)
				unit.AdjustAggro(aggroAmount);

			//remove this buff as it's just a one-time effect
			target.Status.RemoveStatusEffect(this);
		}
	}
}
