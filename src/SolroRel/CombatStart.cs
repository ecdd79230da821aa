/*
 * Parameterless void callback type signalling that combat has started.
 */
namespace SolroRel
{
	public delegate void CombatStart();
}
