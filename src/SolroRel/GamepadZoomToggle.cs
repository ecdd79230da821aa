/*
 * Callback type receiving the index of the player toggling zoom.
 */
namespace SolroRel
{
	public delegate void GamepadZoomToggle(int playerIndex);
}
