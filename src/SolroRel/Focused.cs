/*
 * Callback type receiving the new focus state as a bool.
 */
namespace SolroRel
{
	public delegate void Focused(bool focused);
}
