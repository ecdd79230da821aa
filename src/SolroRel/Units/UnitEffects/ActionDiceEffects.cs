/*
 * Turns the face of an action die assigned to a unit or spawn point into one status effect that
 * lasts the round. ApplyEffects first removes every effect an earlier die could have left. It then
 * applies the single effect that CreateStatusEffect picks for the face. The face decides the
 * effect ID and its amount.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;

namespace SolroRel.Units.UnitEffects {
	/// <summary>
	/// The effects an assigned action die face gives its unit until the round ends.
	/// </summary>
	public class ActionDiceEffects {
		/// <summary>
		/// Every effect a die face can leave behind, so that a newly assigned die replaces the old
		/// one rather than adding to it.
		/// </summary>
		private static readonly StatusEffectID[] ActionDiceEffectIDs = {
			StatusEffectID.ActionDicePowerBonus,
			StatusEffectID.ActionDiceBlockBonus,
			StatusEffectID.ActionDiceMovementBonus,
			StatusEffectID.ActionDiceRed,
			StatusEffectID.ActionDiceBlue,
			StatusEffectID.ActionDiceSkull
		};

		/// <summary>
		/// The effects of a die assigned before are removed first. Heal faces heal the unit at once;
		/// faces without effects only clear the old ones.
		/// </summary>
		public void ApplyEffects(ICombatObject unit, ActionDiceFace actionDiceFace) {
			// Each ID is removed whether or not the unit carries it.
			foreach (StatusEffectID statusEffectID in ActionDiceEffectIDs)
				unit.Status.RemoveStatusEffect(statusEffectID);

			unit.Status.ApplyStatusEffect(CreateStatusEffect(unit, actionDiceFace));
		}

		private static IStatusEffect CreateStatusEffect(ICombatObject unit, ActionDiceFace actionDiceFace) {
			switch (actionDiceFace) {
				case ActionDiceFace.PowerBonus:
					// Each doubled face gives the same effect as its single face, with amount 2
					// instead of 1.
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDicePowerBonus, 1);
				case ActionDiceFace.PowerBonusX2:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDicePowerBonus, 2);
				case ActionDiceFace.BlockBonus:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceBlockBonus, 1);
				case ActionDiceFace.BlockBonusX2:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceBlockBonus, 2);
				case ActionDiceFace.MovementBonus:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceMovementBonus, 1);
				case ActionDiceFace.MovementBonusX2:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceMovementBonus, 2);
				case ActionDiceFace.RedSpecial:
					// The red and blue special faces pass no amount.
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceRed);
				case ActionDiceFace.BlueSpecial:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.ActionDiceBlue);
				case ActionDiceFace.Skull:
					// Skull faces build their effect directly rather than through the factory,
					// carrying the skull count.
					return new SkullDice(1);
				case ActionDiceFace.SkullX2:
					return new SkullDice(2);
				case ActionDiceFace.Heal:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.Heal, 1);
				case ActionDiceFace.HealX2:
					return StatusEffectFactory.CreateStatusEffect(unit, StatusEffectID.Heal, 2);
				// Any other face has no effect.
				default:
					return null;
			}
		}
	}
}
