/*
 * Timed buff that stores powerIncrease in the inherited powerMod and lasts duration through life.
 * Power and Name report that amount, so an increase of 1 gives "Enpower1", and the description
 * adds durationText.
 */
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
	public class Enpower : StatusEffect
	{
		public Enpower(ICombatObject source, int powerIncrease, int duration, Sprite sprite) : base(source)
		{
			life = duration;
			powerMod = powerIncrease;
			this.sprite = sprite;
		}

		public override StatusEffectID ID { get { return StatusEffectID.Enpower; } }
		public override StatusEffectType Type { get { return StatusEffectType.Buff; } }
		public override int Power { get { return powerMod; } }
		public override string Name { get { return string.Format("{0}{1}", ID, powerMod); } }
		public override string Description { get { return string.Format("Increase <color=yellow>Power</color> by <color=#004d00>{0}</color> {1}.", powerMod, durationText); } }
	}
}
