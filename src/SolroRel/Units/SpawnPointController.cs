/*
 * Builds the encounter's spawn points from the loaded tile data and keeps the list that round
 * steps and removals work on. The scene's single instance registers itself in Awake and
 * unregisters in OnDestroy only if it is still the registered one. The static round methods read
 * that instance, so they need a live controller. A spawn point takes itself out of the list
 * through RemoveSpawnPointFromList when it is removed.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Spawner;
using SolroRel.DungeonSystem.TileSetup;
using Unit.Registry;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// Places the spawners of the loaded tile on the board and keeps the list of spawn points in play.
    /// </summary>
    public class SpawnPointController : MonoBehaviour
    {
        private static SpawnPointController _instance;

        [SerializeField] private SpawnPoint _spawnPointPrefab;

        private readonly List<SpawnPoint> _spawnPoints = new List<SpawnPoint>();

        public static SpawnPointController Instance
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

        public void CreateSpawnPointsForEncounter()
        {
            // Each placement needs its spawner data, its square and a player of the same
            // allegiance. First throws when no player has that allegiance.
            foreach (SpawnerPlacement placement in GameController.Instance.LoadedTileData.EncounterData.Spawners)
            {
                ISpawnerUnitData spawnerData = SpawnerUnitAssetRegistry.Instance.GetUnitData(placement.Spawner);
                ISquareScript square = DungeonController.GetSquareScript(placement.GridPoint);
                IPlayer player = GameController.Instance.Players.First(p => p.Allegiance == placement.Allegiance);

                // Created at the square's world position, then parented here while keeping that
                // position.
                SpawnPoint spawnPoint = Instantiate(_spawnPointPrefab, square.WorldPos, Quaternion.identity);
                spawnPoint.transform.SetParent(transform, true);

                GameObject graphics = spawnerData.Prefab ? Instantiate(spawnerData.Prefab) : null;
                // Setup must come before Occupy, so the square receives a spawn point that already
                // has its data.
                spawnPoint.Setup(placement.Spawner, spawnerData, player, graphics);

                square.Occupy(spawnPoint);
                spawnPoint.SetSquare(square);
                _spawnPoints.Add(spawnPoint);
            }
        }

        public List<SpawnPoint> GetAllSpawnPoints()
        {
            // Returns a copy, so callers cannot change the controller's list.
            return _spawnPoints.ToList();
        }

        public void RemoveSpawnPointFromList(SpawnPoint spawnPoint)
        {
            _spawnPoints.Remove(spawnPoint);
        }

        public void TickStatusEffects()
        {
            // Iterates a copy, so the list can change during ticking without breaking the loop.
            foreach (SpawnPoint spawnPoint in _spawnPoints.ToList())
                spawnPoint.Status.TickStatusEffects();
        }

        public static void ResetTurnPropertiesForAllSpawnPoints()
        {
            // Unlike the ticking loop, these iterate the live list.
            foreach (SpawnPoint spawnPoint in _instance._spawnPoints)
                spawnPoint.ResetTurnProperties();
        }

        public static void UpdateUnitCircles()
        {
            foreach (SpawnPoint spawnPoint in _instance._spawnPoints)
                spawnPoint.UpdateActivationCircleState();
        }

        public static void HideUnitCircles()
        {
            foreach (SpawnPoint spawnPoint in _instance._spawnPoints)
                spawnPoint.HideActivationCircle();
        }
    }
}
