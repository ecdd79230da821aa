/*
 * Callback type receiving the index of the player pressing Back.
 */
namespace SolroRel
{
	public delegate void GamepadBackPressed(int playerIndex);
}
