/*
 * Callback type receiving a player index and the secondary navigation axis.
 */
using UnityEngine;

namespace SolroRel
{
	public delegate void GamepadSecondaryNav(int playerIndex, Vector2 inputAxis);
}
