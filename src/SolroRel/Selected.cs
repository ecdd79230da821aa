/*
 * Callback type receiving the new selection state as a bool.
 */
namespace SolroRel
{
	public delegate void Selected(bool selected);
}
