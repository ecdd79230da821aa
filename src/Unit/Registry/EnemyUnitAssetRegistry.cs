/*
 * Enemy variant of UnitRegistry that supplies the folders under Enemy Assets for unit data and
 * summaries, and names each file from its summary as Name (Identifier), e.g. Goblin (12).
 */
using CharacterData.Enemy;

namespace Unit.Registry {
	public class EnemyUnitAssetRegistry : UnitRegistry<EnemyUnitAssetRegistry, EnemySummaryData, EnemyUnitData, IEnemyUnitData, IEnemySummaryData> {
		public override string UnitDataFolderPath {
			get {
				return "Enemy Assets/Enemy Data";
			}
		}

		public override string UnitSummaryFolderPath {
			get {
				return "Enemy Assets/Enemy Summaries";
			}
		}

		protected override string GenerateFileName(IEnemySummaryData unitSummary) {
			return string.Format("{0} ({1})", unitSummary.Name, unitSummary.Identifier);
		}
	}
}
