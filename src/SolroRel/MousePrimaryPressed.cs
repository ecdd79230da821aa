/*
 * Parameterless void callback type for a primary mouse button press.
 */
namespace SolroRel
{
	public delegate void MousePrimaryPressed();
}
