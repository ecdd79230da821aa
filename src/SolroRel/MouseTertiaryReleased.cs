/*
 * Parameterless void callback type for a tertiary mouse button release.
 */
namespace SolroRel
{
	public delegate void MouseTertiaryReleased();
}
