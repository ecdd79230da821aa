/*
 * Builds the encounter's units from the loaded tile data and keeps the list that round and query
 * methods work on. SpawnUnitsForEncounter spawns heroes, then enemies, through SpawnUnit.
 * SpawnEnemy is public so that spawn points can bring in enemies mid-encounter. The static methods
 * read the instance registered in Awake, so they need a live controller. Units leave the list
 * through RemoveUnitFromList.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Enemy;
using CharacterData.Hero;
using SolroRel.Abilities;
using SolroRel.Adventures;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.Tutorials;
using Unit.Registry;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// Places the units of the loaded tile on the board and keeps the list of units in play.
    /// </summary>
    public class UnitController : MonoBehaviour
    {
        private static UnitController _instance;

        [SerializeField] private UnitScript _unitPrefab;

        private readonly List<UnitScript> _units = new List<UnitScript>();

        public static UnitController Instance
        {
            get { return _instance; }
        }

        private void Awake()
        {
            _instance = this;
        }

        private void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
        }

        #region Spawning

        /// <summary>
        /// The party's heroes, or a tutorial's own heroes, take the tile's hero tokens in order; the tile's
        /// enemies take their squares.
        /// </summary>
        public void SpawnUnitsForEncounter()
        {
            EncounterData encounterData = GameController.Instance.LoadedTileData.EncounterData;
            // Tutorial heroes are used only when a tutorial controller exists and has heroes.
            // Otherwise the adventure's heroes are used.
            bool tutorialHeroes = TutorialController.Instance && TutorialController.Instance.TutorialHeroes.Count > 0;
            List<GameHeroData> heroes = (tutorialHeroes ? TutorialController.Instance.TutorialHeroes : AdventureManager.Instance.AllHeroes).ToList();
            IPlayer heroPlayer = GetPlayer(Allegiance.Heroes);

            // Heroes and tokens are paired by index, so the shorter list decides the count. For
            // example, 4 heroes and 3 tokens spawn 3 heroes.
            for (int i = 0; i < heroes.Count && i < encounterData.HeroTokens.Length; i++)
            {
                IHeroData heroData = HeroUnitAssetRegistry.Instance.GetUnitData(heroes[i].HeroSummaryData);
                ISquareScript square = DungeonController.GetSquareScript(encounterData.HeroTokens[i].GridPos);
                // Heroes use their character prefab as graphics and the heroes' player.
                SpawnUnit(new HeroData(heroes[i], heroData), heroPlayer, heroData.CharacterPrefab, square);
            }

            // Enemies are placed after all heroes, each on its placement's square.
            foreach (EnemyPlacement placement in encounterData.Enemies)
                SpawnEnemy(placement.Enemy, placement.Allegiance, DungeonController.GetSquareScript(placement.GridPoint));
        }

        /// <summary>
        /// Brings an enemy into play on the square, on the side of the player with the allegiance.
        /// </summary>
        public UnitScript SpawnEnemy(IEnemySummaryData summaryData, Allegiance allegiance, ISquareScript square)
        {
            IEnemyUnitData enemyData = EnemyUnitAssetRegistry.Instance.GetUnitData(summaryData);
            return SpawnUnit(new UnitData(summaryData, enemyData), GetPlayer(allegiance), enemyData.Prefab, square);
        }

        private UnitScript SpawnUnit(UnitData unitData, IPlayer player, GameObject graphicsPrefab, ISquareScript square)
        {
            // Created at the square's world position and parented here without moving.
            UnitScript unit = Instantiate(_unitPrefab, square.WorldPos, Quaternion.identity);
            unit.transform.SetParent(transform, true);

            GameObject graphics = graphicsPrefab ? Instantiate(graphicsPrefab) : null;
            unit.Setup(unitData, player, graphics);

            // The square is occupied after Setup, and the unit then records its square.
            square.Occupy(unit);
            unit.SetSquare(square);
            _units.Add(unit);
            return unit;
        }

        private static IPlayer GetPlayer(Allegiance allegiance)
        {
            // First throws when no player has that allegiance.
            return GameController.Instance.Players.First(player => player.Allegiance == allegiance);
        }

        #endregion

        #region Units in Play

        public static List<UnitScript> GetUnits()
        {
            // Returns a copy, so callers cannot change the controller's list.
            return _instance._units.ToList();
        }

        public List<UnitScript> GetAllegianceUnits(Allegiance allegiance)
        {
            return _units.Where(unit => unit.Allegiance == allegiance).ToList();
        }

        public static UnitScript GetActiveUnit()
        {
            // Null when no unit is active, and the first in list order when several are.
            return _instance._units.FirstOrDefault(unit => unit.Active);
        }

        /// <summary>
        /// The centre of the heroes in play, or the origin when there are none.
        /// </summary>
        public static Vector3 GetAverageHeroPosition()
        {
            List<UnitScript> heroes = _instance.GetAllegianceUnits(Allegiance.Heroes);
            if (heroes.Count == 0)
                return Vector3.zero;

            Vector3 sum = Vector3.zero;
            foreach (UnitScript hero in heroes)
                sum += hero.WorldPos;

            // For example, heroes at (0,0,0) and (2,0,4) average to (1,0,2).
            return (1f/heroes.Count)*sum;
        }

        public void RemoveUnitFromList(UnitScript unit)
        {
            _units.Remove(unit);
        }

        #endregion

        #region Round

        public void TickStatusEffects()
        {
            // Both round loops iterate a copy, so the list can change while they run.
            foreach (UnitScript unit in _units.ToList())
                unit.Status.TickStatusEffects();
        }

        public void TriggerAbilitiesOfTriggerType(AbilityTriggerType triggerType)
        {
            foreach (UnitScript unit in _units.ToList())
                unit.TriggerPassiveAbilities(triggerType);
        }

        public static void ResetTurnPropertiesForAllUnits()
        {
            // These loops iterate the live list.
            foreach (UnitScript unit in _instance._units)
                unit.ResetTurnProperties();
        }

        public static void UpdateUnitCircles()
        {
            foreach (UnitScript unit in _instance._units)
                unit.UpdateActivationCircleState();
        }

        public static void HideUnitCircles()
        {
            foreach (UnitScript unit in _instance._units)
                unit.HideActivationCircle();
        }

        #endregion
    }
}
