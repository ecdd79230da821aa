/*
 * Callback type receiving the index of the player opening the secondary context menu.
 */
namespace SolroRel
{
	public delegate void SecondaryContextMenuPressed(int playerIndex);
}
