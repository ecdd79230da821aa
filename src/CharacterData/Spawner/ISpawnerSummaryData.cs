/*
 * Marks spawner summaries as a kind of shared unit summary.
 */
namespace CharacterData.Spawner {
	public interface ISpawnerSummaryData : Unit.ISummaryData {
	}
}
