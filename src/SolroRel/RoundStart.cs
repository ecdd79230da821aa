/*
 * Parameterless void callback type signalling that a round has started.
 */
namespace SolroRel
{
	public delegate void RoundStart();
}
