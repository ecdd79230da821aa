/*
 * Player contract: player index, allegiance, human-or-AI type and Rewired player index.
 */
namespace SolroRel {
	public interface IPlayer {
		int PlayerIndex { get; }
		Allegiance Allegiance { get; }
		PlayerType Type { get; }
		int RewiredPlayerIndex { get; }
	}
}
