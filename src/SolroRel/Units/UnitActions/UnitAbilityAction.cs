using SolroRel.Abilities;

namespace SolroRel.Units.UnitActions {
	public class UnitAbilityAction : UnitAction {
		protected IAbility ability;

		/// <summary>
		/// Name and description are copied from the ability once here and are not refreshed if the
		/// ability changes later.
		/// </summary>
		public UnitAbilityAction(ActionCost actionCost, IAbility ability) : base(UnitActionType.AbilityAction, actionCost) {
			name = ability.Name;
			this.ability = ability;
			description = ability.Description;
		}

		public IAbility Ability {
			get {
				return ability;
			}
		}

		public override bool UnitMeetsAllRequirements(IUnitScript unit) {
			if (!UnitMeetsActionCost(unit)) {
				return false;
			}

			// ActionDiceFace.None means the ability may be cast with any assigned dice; otherwise the
			// unit's assigned dice must match exactly.
			if (ability.CastingRequirement != ActionDiceFace.None && ability.CastingRequirement != unit.AssignedDice) {
				return false;
			}

			return true;
		}
	}
}
