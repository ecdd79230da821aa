/*
 * Parameterless void callback type, named for an activation beginning.
 */
namespace SolroRel
{
	public delegate void BeganActivation();
}
