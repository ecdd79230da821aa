/*
 * Debuff that shuts down movement with a fixed moveMod of -100 instead of an amount taken from
 * power; Power reports 0, Name is the bare ID and the description says movement drops to 0.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public class Stop : StatusEffect {
		public Stop(ICombatObject source, int duration, Sprite sprite) : base(source) {
			life = duration;
			moveMod = -100;
			this.sprite = sprite;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.Stop;
			}
		}

		public override StatusEffectType Type {
			get {
				return StatusEffectType.Debuff;
			}
		}

		public override int Power {
			get {
				return 0;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}", ID);
			}
		}

		public override string Description {
			get {
				return string.Format("Reduces <color=green>Movement</color> to <color=#800000>0</color> {0}", durationText);
			}
		}
	}
}
