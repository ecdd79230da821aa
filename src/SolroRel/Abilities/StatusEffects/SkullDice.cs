/*
 * Action-dice effect that carries a skull count in its own skullAmount field rather than in a base
 * modifier.
 */
namespace SolroRel.Abilities.StatusEffects {
	public class SkullDice : ActionDiceStatusEffect {
		protected int skullAmount;

		public SkullDice(int skullAmount) {
			this.skullAmount = skullAmount;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.ActionDiceSkull;
			}
		}

		public override int Power {
			get {
				return skullAmount;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Action Dice - <color=white>Skull x{0}</color>", skullAmount);
			}
		}

		public override ActionDiceFace DiceFace {
			get {
				// A count of 1 or less gives Skull; 2 or more, e.g. 3, gives SkullX2, while
				// Description still reads x3.
				return skullAmount <= 1 ? ActionDiceFace.Skull : ActionDiceFace.SkullX2;
			}
		}
	}
}
