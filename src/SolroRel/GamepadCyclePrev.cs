/*
 * Callback type receiving the index of the player cycling backward.
 */
namespace SolroRel
{
	public delegate void GamepadCyclePrev(int playerIndex);
}
