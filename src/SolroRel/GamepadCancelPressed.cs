/*
 * Callback type receiving the index of the player pressing Cancel.
 */
namespace SolroRel
{
	public delegate void GamepadCancelPressed(int playerIndex);
}
