namespace SolroRel.Units.UnitActions {
	/// <summary>
	/// An action a unit can choose in its activation, with what it costs of the unit's turn.
	/// </summary>
	public abstract class UnitAction {
		protected string name;
		protected string description;

		protected readonly UnitActionType actionType;
		protected readonly ActionCost actionCost;

		protected UnitAction(UnitActionType actionType, ActionCost actionCost) {
			this.actionType = actionType;
			this.actionCost = actionCost;
		}

		public string Name {
			get {
				return name;
			}
		}

		public UnitActionType ActionType {
			get {
				return actionType;
			}
		}

		/// <summary>
		/// Only unit scripts keep track of their move and action, so any other unit fails.
		/// </summary>
		protected bool UnitMeetsActionCost(IUnitScript unit) {
			UnitScript unitScript = unit as UnitScript;
			if (unitScript == null) {
				return false;
			}

			return !(actionCost.Move && unitScript.MovedThisTurn)
				&& !(actionCost.Action && unitScript.PerformedActionThisTurn);
		}

		public abstract bool UnitMeetsAllRequirements(IUnitScript unit);
	}
}
