/*
 * Parameterless void callback type for a primary mouse button release.
 */
namespace SolroRel
{
	public delegate void MousePrimaryReleased();
}
