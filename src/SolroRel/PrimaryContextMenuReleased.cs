/*
 * Callback type receiving the index of the player releasing the primary context menu.
 */
namespace SolroRel
{
	public delegate void PrimaryContextMenuReleased(int playerIndex);
}
