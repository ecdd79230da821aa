namespace SolroRel {
	/// <summary>
	///   Different types of submenu actions.
	/// </summary>
	public enum UnitActionType {
		/// <summary>
		/// None = 0 means no submenu action is chosen.
		/// </summary>
		None = 0,
		AbilityAction,
		Move,
		Interact,
		EndTurn
	}
}
