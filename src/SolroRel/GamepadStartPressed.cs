/*
 * Callback type receiving the index of the player pressing Start.
 */
namespace SolroRel
{
	public delegate void GamepadStartPressed(int playerIndex);
}
