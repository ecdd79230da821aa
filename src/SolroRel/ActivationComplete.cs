/*
 * Parameterless void callback type, named for an activation finishing.
 */
namespace SolroRel
{
	public delegate void ActivationComplete();
}
