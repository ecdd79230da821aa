/*
 * Parameterless void callback type signalling that a round has ended.
 */
namespace SolroRel
{
	public delegate void RoundEnd();
}
