/*
 * Callback type receiving a player index and the primary navigation axis.
 */
using UnityEngine;

namespace SolroRel
{
	public delegate void GamepadPrimaryNav(int playerIndex, Vector2 inputAxis);
}
