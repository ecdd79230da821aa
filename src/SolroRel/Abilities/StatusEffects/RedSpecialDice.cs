/*
 * Action-dice effect with no amount: Power is 0, Name is the bare ID and the face is always
 * RedSpecial, so all instances are interchangeable.
 */
namespace SolroRel.Abilities.StatusEffects {
	public class RedSpecialDice : ActionDiceStatusEffect {
		public RedSpecialDice() { }

		public override StatusEffectID ID {
			get {
				return StatusEffectID.ActionDiceRed;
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
				return string.Format("Action Dice - <color=red>Red Special</color>");
			}
		}

		public override ActionDiceFace DiceFace {
			get {
				return ActionDiceFace.RedSpecial;
			}
		}
	}
}
