/*
 * Spawner summary that adds nothing to the shared summary fields.
 */
namespace CharacterData.Spawner
{
	public class SpawnerSummaryData : Unit.SummaryData, ISpawnerSummaryData
	{
	}
}
