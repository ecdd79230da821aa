/*
 * Hero variant of UnitRegistry that supplies the folders under Hero Assets for unit data and
 * summaries, and names each file from its summary as Name (Identifier).
 */
using CharacterData.Hero;

namespace Unit.Registry {
	public class HeroUnitAssetRegistry : UnitRegistry<HeroUnitAssetRegistry, HeroSummaryData, HeroUnitData, IHeroData, IHeroSummaryData> {
		public override string UnitDataFolderPath {
			get {
				return "Hero Assets/Hero Data";
			}
		}

		public override string UnitSummaryFolderPath {
			get {
				return "Hero Assets/Hero Summaries";
			}
		}

		protected override string GenerateFileName(IHeroSummaryData unitSummary) {
			return string.Format("{0} ({1})", unitSummary.Name, unitSummary.Identifier);
		}
	}
}
