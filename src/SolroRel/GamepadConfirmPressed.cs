/*
 * Callback type receiving the index of the player pressing Confirm.
 */
namespace SolroRel
{
	public delegate void GamepadConfirmPressed(int playerIndex);
}
