using System.Linq;
using CharacterData.Hero;
using SolroRel.Adventures;

namespace SolroRel.Units
{
    /// <summary>
    /// A hero of the party: stats, dice and abilities come from the first level of its first crystal path.
    /// </summary>
    public class HeroData : UnitData
    {
        private readonly GameHeroData _gameHeroData;

        public HeroData(GameHeroData gameHeroData, IHeroData heroData)
            : this(gameHeroData, heroData, heroData.CrystalPathStats.First().CrystalLevelData.First())
        {
        }

        private HeroData(GameHeroData gameHeroData, IHeroData heroData, ICrystalLevelData levelData)
            : base(gameHeroData.HeroSummaryData.DefaultName, gameHeroData.HeroSummaryData.DefaultName,
                gameHeroData.HeroSummaryData.Name, heroData, UnitRank.Hero, levelData.Health, levelData.Armor,
                levelData.Movement, heroData.Portraits.Neutral, levelData.Abilities, levelData.DieFaces,
                heroData.ArtificialIntelligenceData)
        {
            _gameHeroData = gameHeroData;
        }

        public GameHeroData GameHeroData
        {
            get { return _gameHeroData; }
        }

        /// <summary>
        /// The health carried over from the last encounter; 0 or less spawns at full health.
        /// </summary>
        public int SpawnHealth
        {
            get { return _gameHeroData.SpawnHealth; }
        }
    }
}
