/*
 * Parameterless void callback type for a secondary mouse button press.
 */
namespace SolroRel
{
	public delegate void MouseSecondaryPressed();
}
