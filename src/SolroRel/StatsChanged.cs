/*
 * Parameterless void callback type; changed stat values are not passed.
 */
namespace SolroRel
{
	public delegate void StatsChanged();
}
