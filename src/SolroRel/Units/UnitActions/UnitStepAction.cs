namespace SolroRel.Units.UnitActions {
	/// <summary>
	/// A step of the unit's own rather than an ability: moving, or ending its activation.
	/// </summary>
	public class UnitStepAction : UnitAction {
		public UnitStepAction(UnitActionType actionType, string name, ActionCost actionCost) : base(actionType, actionCost) {
			this.name = name;
		}

		public override bool UnitMeetsAllRequirements(IUnitScript unit) {
			return UnitMeetsActionCost(unit);
		}
	}
}
