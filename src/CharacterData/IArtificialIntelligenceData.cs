/*
 * AI settings for a unit: read-only lists of aimed and movement agent actions, target lists for
 * offensive, defensive and neutral goals, and two float thresholds.
 */
using System.Collections.ObjectModel;
using SolroRel.AI;

namespace CharacterData {
	public interface IArtificialIntelligenceData {
		ReadOnlyCollection<IAgentAction> AimedAgentActions { get; }
		ReadOnlyCollection<AITarget> DefensiveTargets { get; }
		float DefensiveThreshold { get; }
		ReadOnlyCollection<IAgentAction> MovementAgentActions { get; }
		ReadOnlyCollection<AITarget> NeutralTargets { get; }
		ReadOnlyCollection<AITarget> OffensiveTargets { get; }
		float OffensiveThreshold { get; }
	}
}
