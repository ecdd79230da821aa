/*
 * Callback type receiving the index of the player pressing Compare.
 */
namespace SolroRel
{
	public delegate void GamepadComparePressed(int playerIndex);
}
