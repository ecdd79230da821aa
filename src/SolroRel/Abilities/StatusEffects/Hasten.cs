/*
 * Timed buff that stores movementBonus in the inherited moveMod and lasts duration through life.
 * Power and Name report the bonus, so a bonus of 2 gives "Hasten2", and the description adds
 * durationText.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Hasten : StatusEffect
	{
		public Hasten(ICombatObject source, int movementBonus, int duration, Sprite sprite) : base(source)
		{
			life = duration;
			moveMod = movementBonus;
			this.sprite = sprite;
		}

		public override StatusEffectID ID { get { return StatusEffectID.Hasten; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return moveMod; } }
		public override string Name { get { return string.Format("{0}{1}", ID, moveMod); } }
		public override string Description { get { return string.Format("Increase <color=green>Movement</color> by <color=#004d00>{0}</color> {1}", moveMod, durationText); } }
	}
}
