/*
 * Parameterless void callback type signalling that combat has ended.
 */
namespace SolroRel
{
	public delegate void CombatEnd();
}
