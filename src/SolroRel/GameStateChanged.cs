/*
 * Callback type receiving the GameStateID of the new game state.
 */
using SolroRel.GameStates;

namespace SolroRel
{
	public delegate void GameStateChanged(GameStateID gameStateID);
}
