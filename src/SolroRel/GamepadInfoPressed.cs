/*
 * Callback type receiving the index of the player pressing Info.
 */
namespace SolroRel
{
	public delegate void GamepadInfoPressed(int playerIndex);
}
