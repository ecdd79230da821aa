/*
 * Callback type receiving the mouse position as a Vector3.
 */
using UnityEngine;

namespace SolroRel
{
	public delegate void MouseMoved(Vector3 mousePosition);
}
