/*
 * Timed buff that stores blockAmount in the inherited blockMod and lasts duration through life.
 * Power and Name report that amount, so an amount of 2 gives "Block2", and the description adds
 * the base class's durationText.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Block : StatusEffect
	{
		public Block(ICombatObject source, int blockAmount, int duration, Sprite sprite) : base(source)
		{
			life = duration;
			blockMod = blockAmount;
			this.sprite = sprite;
		}

		public override StatusEffectID ID { get { return StatusEffectID.Block; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return blockMod; } }
		public override string Name { get { return string.Format("{0}{1}", ID, blockMod); } }
		public override string Description { get { return string.Format("Increase <color=#808080ff>Block</color> by <color=#004d00>{0}</color> {1}.", blockMod, durationText); } }
	}
}
