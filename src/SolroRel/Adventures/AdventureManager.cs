using System.Collections.Generic;
using System.Linq;
using Analytics;
using CharacterData.Hero;
using DifficultySetting;
using Loot.Consumables;
using ReusableScripts.MonoBehaviours;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.SceneTransitions;
using SolroRel.Units;
using Unit.Registry;
using UnityEngine;

namespace SolroRel.Adventures
{
	/// <summary>
	/// Carries the party through a level's tiles, from scene to scene. It starts from the
	/// Beginning Game asset when it awakes and is kept across scene loads.
	/// </summary>
	public class AdventureManager
		: SingletonMonoBehaviour<AdventureManager>
	{
		private LevelData.LevelData _currentLevelData;
		private Difficulty _difficultySetting;
		private List<GameHeroData> _heroes = new List<GameHeroData>();
		private List<ConsumableItemData> _consumables = new List<ConsumableItemData>();
		private int _tileIndex;

		// The party as it entered the current encounter, restored when the encounter is replayed.
		private List<int> _encounterStartHealth = new List<int>();
		private List<ConsumableItemData> _encounterStartConsumables = new List<ConsumableItemData>();


		public LevelData.LevelData CurrentLevelData
		{
			get { return _currentLevelData; }
		}

		/// <summary>
		/// Null once every tile of the level is complete.
		/// </summary>
		public TileDataAsset CurrentTileData
		{
			get
			{
				if (_currentLevelData == null || _tileIndex >= _currentLevelData.LevelTileData.Count)
				{
					return null;
				}

				return _currentLevelData.LevelTileData[_tileIndex];
			}
		}

		public List<GameHeroData> AllHeroes
		{
			get { return _heroes; }
		}

		public Difficulty DifficultySetting
		{
			get { return _difficultySetting; }
		}


		protected override void AdvancedAwake()
		{
			base.AdvancedAwake();

			DontDestroyOnLoad(gameObject);

			// A copy, so the heroes' health changes never reach the asset.
			BeginningGame.BeginningGame startGameData = Instantiate(BeginningGame.BeginningGame.StartGameData);

			_currentLevelData = startGameData.BeginningLevel;
			_difficultySetting = startGameData.Difficulty;
			_heroes = startGameData.Heroes.ToList();
			_consumables = startGameData.Consumables.ToList();
			_tileIndex = 0;

			SaveEncounterStart();

			// A start without a level leaves the adventure waiting for one (see TempGoToGameScene).
			if (_currentLevelData != null)
			{
				SDTAnalytics.LevelStartAnalyticEvent(LevelName, DifficultyName);
			}
		}


		public List<ConsumableItemData> GetAvailableConsumables()
		{
			return new List<ConsumableItemData>(_consumables);
		}

		public void UsedAConsumable(ConsumableItemData consumableItemData)
		{
			int index = _consumables.FindIndex(consumable => consumable.UniqueIdentifier.Equals(consumableItemData.UniqueIdentifier));
			if (index >= 0)
			{
				_consumables.RemoveAt(index);
			}
		}


		/// <summary>
		/// Carries the heroes' health over to the next tile, the defeated ones recovering by the
		/// difficulty's death recovery amount, and loads its scene; after the last tile the level
		/// is complete and the party returns to Elte Tor.
		/// </summary>
		public void ContinueToNextEncounter()
		{
			SDTAnalytics.TileCompleteAnalyticEvent(LevelName, DifficultyName, _tileIndex);

			if (UnitController.Instance)
			{
				foreach (UnitScript unit in UnitController.GetUnits().Where(unit => unit.Rank == UnitRank.Hero))
				{
					unit.UpdateGameHeroData();
				}
			}

			foreach (GameHeroData hero in _heroes)
			{
				int health = hero.SpawnHealth;
				_difficultySetting.GetRecoveryHealth(ref health, GetMaxHealth(hero));
				hero.SetSpawnHealthAmount(health);
			}

			_tileIndex++;

			if (CurrentTileData == null)
			{
				SDTAnalytics.LevelCompletedAnalyticEvent(LevelName, DifficultyName);
				SceneTransition.LoadEltetor();
				return;
			}

			SaveEncounterStart();
			SceneTransition.LoadGameScene(CurrentTileData.SceneName);
		}

		/// <summary>
		/// Replaying the first tile replays the quest from its start.
		/// </summary>
		public void ReplayLastEncounter()
		{
			if (_tileIndex == 0)
			{
				SDTAnalytics.QuestReplayAnalyticsEvent(LevelName, DifficultyName, _tileIndex);
			}
			else
			{
				SDTAnalytics.TileReplayAnalyticEvent(LevelName, DifficultyName, _tileIndex);
			}

			for (int i = 0; i < _heroes.Count; i++)
			{
				_heroes[i].SetSpawnHealthAmount(_encounterStartHealth[i]);
			}

			_consumables = new List<ConsumableItemData>(_encounterStartConsumables);

			SceneTransition.LoadGameScene(CurrentTileData.SceneName);
		}

		/// <summary>
		/// Abandons the quest; the adventure ends.
		/// </summary>
		public void RetreatToEltetor()
		{
			SDTAnalytics.LevelRetreatAnalyticsEvent(LevelName, DifficultyName, _tileIndex);

			Destroy(gameObject);
			SceneTransition.LoadEltetor();
		}

		public void ExitToMainMenu()
		{
			Destroy(gameObject);
			SceneTransition.LoadMainMenu();
		}


		private string LevelName
		{
			get { return _currentLevelData.QuestName; }
		}

		private string DifficultyName
		{
			get { return _difficultySetting.Name; }
		}

		private void SaveEncounterStart()
		{
			_encounterStartHealth = _heroes.Select(hero => hero.SpawnHealth).ToList();
			_encounterStartConsumables = new List<ConsumableItemData>(_consumables);
		}

		/// <summary>
		/// The hero's health at full, as its unit spawns with it.
		/// </summary>
		private int GetMaxHealth(GameHeroData hero)
		{
			IHeroData heroData = HeroUnitAssetRegistry.Instance.GetUnitData(hero.HeroSummaryData);
			float health = heroData.CrystalPathStats.First().CrystalLevelData.First().Health*_difficultySetting.PlayerHealthStatModifier;

			return Mathf.Max(Mathf.RoundToInt(health), 1);
		}
	}
}
