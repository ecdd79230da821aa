/*
 * Parameterless void callback type; neither the spawner nor the power amount is passed.
 */
namespace SolroRel
{
	public delegate void SpawnerGainedPower();
}
