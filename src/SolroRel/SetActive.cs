/*
 * Callback type receiving the new active state as a bool.
 */
namespace SolroRel
{
	public delegate void SetActive(bool active);
}
