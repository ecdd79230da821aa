/*
 * Callback type receiving the mouse scroll amount as a float.
 */
namespace SolroRel
{
	public delegate void MouseScroll(float scrollAmount);
}
