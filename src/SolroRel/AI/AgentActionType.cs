namespace SolroRel.AI {
	/// <summary>
	///   The action type for the agent to perform. This is not the actual agent instance, but the algorithm to perform.
	/// </summary>
	public enum AgentActionType {
		/// <summary>
		/// None = 0 is the default when no algorithm is set.
		/// </summary>
		None = 0,
		MoveToTarget,
		Sit,
		FlankTarget,
		MoveToNearestAlly,
		MoveToNearestSquadLeader,
		MoveToAllies,
		AttackTarget,
		AttackTargetAOE,
		SupportAlly,
		DebuffTarget,
		SpawnNearTarget
	}
}
