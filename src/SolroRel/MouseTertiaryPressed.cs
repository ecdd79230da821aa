/*
 * Parameterless void callback type for a tertiary mouse button press.
 */
namespace SolroRel
{
	public delegate void MouseTertiaryPressed();
}
