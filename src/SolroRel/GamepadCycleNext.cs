/*
 * Callback type receiving the index of the player cycling forward.
 */
namespace SolroRel
{
	public delegate void GamepadCycleNext(int playerIndex);
}
