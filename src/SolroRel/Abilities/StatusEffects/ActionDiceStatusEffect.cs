using System;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects
{
	/// <summary>
	/// A status effect that is only active when the unit is on their turn.
	/// Contains a action dice face that the target will use and end when their action dice are over.
	/// Can also include other status affecting the target for that turn only.
	/// Has a Life of 0 so the effect doesn't count down.
	/// </summary>
	public abstract class ActionDiceStatusEffect : StatusEffect
	{
		public abstract ActionDiceFace DiceFace { get; }

		/// <summary>
		/// It has no source. Life 0 means it never counts down, it is hidden from display, and it
		/// is dropped at round end.
		/// </summary>
		public ActionDiceStatusEffect() : base(null)
		{
			life = 0;
			persistent = true;
			hidden = true;
			removedOnRoundEnd = true;
		}

		public override StatusEffectType Type { get { return StatusEffectType.State; } }

		protected override void OnApply()
		{
			// The face is only assigned when it differs, so applying again does not reassign the
			// dice.
			if (target != null && target.AssignedDice != DiceFace)
				target.AssignActionDice(DiceFace);
		}
	}
}
