namespace SolroRel.AI {
	/// <summary>
	///   The end result of the agents actions
	/// </summary>
	public enum GoalType {
		/// <summary>
		/// Offensive = 0 is the default goal.
		/// </summary>
		Offensive = 0,
		Defensive,
		Neutral,
		MapObjective
	}
}
