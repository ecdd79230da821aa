/*
 * Action-dice effect that carries a block bonus in blockMod and maps it to a dice face.
 */
namespace SolroRel.Abilities.StatusEffects {
	public class BlockBonusDice : ActionDiceStatusEffect {
		public BlockBonusDice(int blockAmount) {
			blockMod = blockAmount;
		}

		public override StatusEffectID ID {
			get {
				return StatusEffectID.ActionDiceBlockBonus;
			}
		}

		public override int Power {
			get {
				return blockMod;
			}
		}

		public override string Name {
			get {
				return string.Format("{0}{1}", ID, Power);
			}
		}

		public override string Description {
			get {
				return string.Format("Action Dice - <color=grey>Block Bonus {0}</color>", blockMod);
			}
		}

		public override ActionDiceFace DiceFace {
			get {
				// An amount of 1 or less picks the single face; 2 or more, e.g. 3, all share the
				// X2 face while Description still shows the real number.
				return blockMod <= 1 ? ActionDiceFace.BlockBonus : ActionDiceFace.BlockBonusX2;
			}
		}
	}
}
