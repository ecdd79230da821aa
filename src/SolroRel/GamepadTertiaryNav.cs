/*
 * Callback type receiving a player index and the tertiary navigation axis.
 */
using UnityEngine;

namespace SolroRel
{
	public delegate void GamepadTertiaryNav(int playerIndex, Vector2 inputAxis);
}
