namespace SolroRel.AI {
	/// <summary>
	///   An action an agent can perform
	/// </summary>
	public interface IAgentAction {
		/// <summary>
		/// The algorithm, the goal it serves, and when movement happens.
		/// </summary>
		AgentActionType ActionType { get; }
		GoalType GoalType { get; }
		AgentMovePreference MovePreference { get; }
	}
}
