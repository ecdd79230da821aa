/*
 * Spawner variant of UnitRegistry that supplies the folders under Spawner Assets for unit data and
 * summaries, and names each file from its summary as Name (Identifier), e.g. Nest (4).
 */
using CharacterData.Spawner;

namespace Unit.Registry {
	public class SpawnerUnitAssetRegistry : UnitRegistry<SpawnerUnitAssetRegistry, SpawnerSummaryData, SpawnerUnitData, ISpawnerUnitData, ISpawnerSummaryData> {
		public override string UnitDataFolderPath {
			get {
				return "Spawner Assets/Spawner Data";
			}
		}

		public override string UnitSummaryFolderPath {
			get {
				return "Spawner Assets/Spawner Summaries";
			}
		}

		protected override string GenerateFileName(ISpawnerSummaryData unitSummary) {
			return string.Format("{0} ({1})", unitSummary.Name, unitSummary.Identifier);
		}
	}
}
