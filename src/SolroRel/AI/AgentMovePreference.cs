/*
 * When an agent moves relative to its action: none, before or after.
 */
namespace SolroRel.AI {
	public enum AgentMovePreference {
		None = 0,
		BeforeAction,
		AfterAction
	}
}
