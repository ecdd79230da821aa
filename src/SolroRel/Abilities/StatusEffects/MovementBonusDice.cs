/*
 * Action-dice effect that holds a movement bonus in moveMod.
 */
namespace SolroRel.Abilities.StatusEffects {
	public class MovementBonusDice : ActionDiceStatusEffect {
		public MovementBonusDice(int movementRange) {
			moveMod = movementRange;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.ActionDiceMovementBonus;
			}
		}

		public override int Power {
			get {
				return moveMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Action Dice - <color=white>Movement Bonus {0}</color>", moveMod);
			}
		}

		public override ActionDiceFace DiceFace {
			get {
				// An amount of 1 or less, including 0 or a negative, gives MovementBonus; 2 or
				// more, e.g. 4, gives MovementBonusX2, while Name and Description keep the exact
				// amount.
				return moveMod <= 1 ? ActionDiceFace.MovementBonus : ActionDiceFace.MovementBonusX2;
			}
		}
	}
}
