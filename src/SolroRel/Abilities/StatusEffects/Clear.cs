/*
 * One-shot effect that, when applied, removes all of the target's debuffs, then all of its buffs,
 * and then itself.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Clear : StatusEffect
	{
		public Clear(ICombatObject source) : base(source)
		{
		}

		public override StatusEffectID ID { get { return StatusEffectID.Clear; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return 0; } }
		public override string Name { get { return string.Format("{0}", ID); } }
		public override string Description { get { return string.Format("Remove all buffs and debuffs."); } }

		protected override void OnApply()
		{
			target.Status.RemoveAllDebuffs();
			target.Status.RemoveAllBuffs();
			// Removing itself last means the effect does not stay as a lasting status after its
			// work is done.
			target.Status.RemoveStatusEffect(this);
		}
	}
}
