/*
 * Parameterless void callback type; neither the spawner nor the damage amount is passed.
 */
namespace SolroRel
{
	public delegate void SpawnerReceivedDamage();
}
