/*
 * Player kinds: Human is 0 and so the default, AI is 1.
 */
namespace SolroRel {
	public enum PlayerType {
		Human,
		AI
	}
}
