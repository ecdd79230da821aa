/*
 * Parameterless void callback type for a secondary mouse button release.
 */
namespace SolroRel
{
	public delegate void MouseSecondaryReleased();
}
