/*
 * Action-dice effect that holds an attack bonus in powerMod, which Power, Name and Description
 * report directly.
 */
namespace SolroRel.Abilities.StatusEffects {
	public class PowerBonusDice : ActionDiceStatusEffect {
		public PowerBonusDice(int power) {
			powerMod = power;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.ActionDicePowerBonus;
			}
		}

		public override int Power {
			get {
				return powerMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Action Dice - <color=yellow>Attack Bonus {0}</color>", powerMod);
			}
		}

		public override ActionDiceFace DiceFace {
			get {
				// 1 or less maps to PowerBonus; 2 or more, e.g. 2, maps to PowerBonusX2.
				return powerMod <= 1 ? ActionDiceFace.PowerBonus : ActionDiceFace.PowerBonusX2;
			}
		}
	}
}
