using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Encounter;
using Host;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.GameStates;
using SolroRel.UI.Menus;
using SolroRel.Units;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Captures what the game writes to the console (the log and the analytics stand-in) while in use.
	/// </summary>
	internal sealed class Log : IDisposable
	{
		/// <summary>
		/// Saved at construction so Dispose restores whatever writer was current before this Log,
		/// not necessarily the real console.
		/// </summary>
		private readonly TextWriter _console = Console.Out;
		private readonly StringWriter _log = new StringWriter();

		public Log()
		{
			Console.SetOut(_log);
		}

		public string Text
		{
			get { return _log.ToString(); }
		}

		/// <summary>
		/// Counts lines, not occurrences, and matches substrings: "Analytics TileComplete" matches
		/// both the TileIndex=0 and the TileIndex=1 lines.
		/// </summary>
		public int Count(string text)
		{
			return Text.Split('\n').Count(line => line.Contains(text));
		}

		public void Dispose()
		{
			Console.SetOut(_console);
		}
	}

	/// <summary>
	/// The adventure over the level's two tiles: three heroes, the Normal difficulty (a defeated hero
	/// recovers half its health) and three consumables.
	/// </summary>
	public class AdventureTests
	{
		/// <summary>
		/// Analytics lines carry this text; tile events append ", TileIndex=n" after it.
		/// </summary>
		private const string Level = "LevelName=The Old Mine, Difficulty=Normal";

		/// <summary>Every unit and spawner of the side takes a mortal blow and the combat queue plays their deaths.</summary>
		internal static void Defeat(Allegiance side)
		{
			// Cast lets hero or consul units share one sequence with spawners, and ToList
			// snapshots it before any damage, so the loop never walks a collection the deaths may
			// change.
			foreach (CombatObject obj in UnitController.Instance.GetAllegianceUnits(side).Cast<CombatObject>()
				.Concat(SpawnPointController.Instance.GetAllSpawnPoints().Where(spawner => spawner.Allegiance == side)).ToList())
				obj.DirectHealthChange(-100);
			CombatController.RunCombatQueue(null);
		}

		private static bool NewTileReady(GameController previous)
		{
			// Both checks are needed: a new controller shows the tile was rebuilt, and SetupPhase
			// shows it finished starting; the state alone could still match the previous
			// controller.
			return GameController.Instance != previous && GameController.CurrentGameStateID == GameStateID.SetupPhase;
		}

		private static int[] HeroHealth()
		{
			// The order follows GetAllegianceUnits, the same order the carried array in the first
			// test is built in.
			return UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Select(hero => hero.CurrentHealth).ToArray();
		}

		/// <summary>Presses the top bar's button and confirms the popup it asks with.</summary>
		private static void Choose(string button)
		{
			// Single throws unless exactly one scene object has that name, so a missing or
			// duplicated button fails here.
			Device.Click(Engine.SceneObjects().Single(go => go.name == button));
			// One frame lets the confirmation popup appear before FindObjectOfType looks it up.
			Engine.Step();
			Device.Click(UnityEngine.Object.FindObjectOfType<ConfirmationPopup>().confirmButton.gameObject);
		}

		[Fact]
		public void TheAdventureCarriesThePartysHealthFromTileToTileAndCompletesTheLevel()
		{
			using (var log = new Log())
			{
				Scene.Load();
				AdventureManager adventure = AdventureManager.Instance;
				List<TileDataAsset> tiles = adventure.CurrentLevelData.LevelTileData;
				Assert.Equal("Normal", adventure.DifficultySetting.Name);
				Assert.Equal(new[] { "hero-knight", "hero-cleric", "hero-mage" }, adventure.AllHeroes.Select(hero => hero.HeroSummaryData.Identifier));
				Assert.Same(tiles[0], adventure.CurrentTileData);
				Assert.Equal(1, log.Count("Analytics LevelStarted: " + Level));

				// RunUntil returns false if the condition is not met in time, which the
				// Assert.True turns into a failure.
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase));
				List<UnitScript> heroes = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes);
				heroes[0].DirectHealthChange(-3);
				heroes[2].DirectHealthChange(-100);
				// Worked case: with MaxHealth 10, hero 0 carries 7, hero 1 keeps its health, and
				// the killed hero 2 comes back at RoundToInt(5) = 5 under Normal.
				int[] carried = { heroes[0].MaxHealth - 3, heroes[1].CurrentHealth, Mathf.RoundToInt(heroes[2].MaxHealth*0.5f) };
				Defeat(Allegiance.Consul);
				// Captured before the tile moves on, so NewTileReady can tell the next tile's
				// controller from this one.
				GameController first = GameController.Instance;
				Assert.True(Scene.RunUntil(() => NewTileReady(first), 30f));

				Assert.Same(adventure, AdventureManager.Instance);
				Assert.Same(tiles[1], adventure.CurrentTileData);
				Assert.Equal(1, log.Count("Analytics TileComplete: " + Level + ", TileIndex=0"));
				Assert.Equal(carried, HeroHealth());

				// Replaying the tile restores the party as it entered it.
				UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0].DirectHealthChange(-1);
				adventure.UsedAConsumable(adventure.GetAvailableConsumables()[1]);
				// Three consumables minus the one at index 1 leave these two names.
				Assert.Equal(new[] { "Healing Potion", "Swiftness Draught" }, adventure.GetAvailableConsumables().Select(item => item.name));
				GameController second = GameController.Instance;
				Choose("Replay Button");
				Assert.True(Scene.RunUntil(() => NewTileReady(second), 30f));
				Assert.Equal(1, log.Count("Analytics TileReplay: " + Level + ", TileIndex=1"));
				Assert.Same(tiles[1], adventure.CurrentTileData);
				// Health is back to the values carried into the tile, so the -1 above is gone.
				Assert.Equal(carried, HeroHealth());
				Assert.Equal(3, adventure.GetAvailableConsumables().Count);

				Defeat(Allegiance.Consul);
				// A null current tile means the last tile is done and the level is complete.
				Assert.True(Scene.RunUntil(() => adventure.CurrentTileData == null, 30f));
				Assert.Equal(1, log.Count("Analytics TileComplete: " + Level + ", TileIndex=1"));
				Assert.Equal(1, log.Count("Analytics LevelCompleted: " + Level));
				// One more frame lets the scene change happen, after which the game controller is
				// gone.
				Engine.Step();
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<TempGoToGameScene>());
				Assert.Null(GameController.Instance);
			}
		}

		/// <summary>
		/// A defeated party stays on its tile, where it can replay the quest, retreat or exit to the main menu.
		/// </summary>
		[Fact]
		public void ADefeatedPartyStaysOnTheTileAndCanReplayRetreatOrExit()
		{
			using (var log = new Log())
			{
				Scene.Load();
				AdventureManager adventure = AdventureManager.Instance;
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase));
				// Spends a consumable before the defeat so the replay can be shown to restore it.
				adventure.UsedAConsumable(adventure.GetAvailableConsumables()[0]);
				Defeat(Allegiance.Heroes);
				Assert.True(Scene.RunUntil(Program.PartyDefeated, 30f));
				GameController defeated = GameController.Instance;
				// RunUntil is expected to time out: two seconds pass without a new controller, so
				// a defeat does not advance the tile.
				Assert.False(Scene.RunUntil(() => GameController.Instance != defeated, 2f));
				Assert.Same(adventure.CurrentLevelData.LevelTileData[0], adventure.CurrentTileData);
				Assert.Equal(1, log.Count("The encounter has ended: the party has been defeated!"));
				Assert.Equal(0, log.Count("Analytics TileComplete"));
				// A defeated hero keeps 0 spawn health, yet the replay below still starts every
				// hero at MaxHealth.
				Assert.All(adventure.AllHeroes, hero => Assert.Equal(0, hero.SpawnHealth));

				Choose("Replay Button");
				Assert.True(Scene.RunUntil(() => NewTileReady(defeated), 30f));
				// Replaying after a defeat logs QuestReplay, while replaying a won tile in the
				// first test logs TileReplay.
				Assert.Equal(1, log.Count("Analytics QuestReplay: " + Level + ", TileIndex=0"));
				Assert.All(UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes), hero => Assert.Equal(hero.MaxHealth, hero.CurrentHealth));
				Assert.Equal(3, adventure.GetAvailableConsumables().Count);

				Choose("Retreat Button");
				Engine.Step();
				Assert.Equal(1, log.Count("Analytics LevelQuit: " + Level + ", TileIndex=0"));
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<TempGoToGameScene>());
				// adventure is never reassigned, so this holds only through UnityEngine.Object's
				// == treating the destroyed manager as null.
				Assert.True(adventure == null);

				Scene.Load();
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase));
				Choose("Main Menu Button");
				Engine.Step();
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<TempGoToScene>());
				Assert.True(AdventureManager.InstanceIsNull);
				// The count is over the whole test, so 1 means only the retreat logged LevelQuit
				// and leaving for the main menu added none.
				Assert.Equal(1, log.Count("Analytics LevelQuit"));
			}
		}

		[Fact]
		public void TempGoToGameSceneLoadsTheCurrentTilesSceneOrWarnsWhatIsMissing()
		{
			using (var log = new Log())
			{
				// Starts from an empty engine and registers only the game scene's builder, so each
				// check below builds just what it needs.
				Engine.Reset();
				Scenes.Register(GameScene.Name, GameScene.Build);
				TempGoToGameScene go = new GameObject("Go").AddComponent<TempGoToGameScene>();
				go.GoToScene();
				Assert.Equal(1, log.Count("[Warning] Warning! There is no adventure manager in the scene!"));

				BeginningGame.BeginningGame start = BeginningGame.BeginningGame.StartGameData;
				LevelData.LevelData level = start.BeginningLevel;
				// Clearing the start data's level through reflection makes the next manager find
				// no level data.
				GameScene.Set(start, "_beginningLevel", null);
				GameObject adventure = new GameObject("Adventure Manager");
				adventure.AddComponent<AdventureManager>();
				go.GoToScene();
				Assert.Equal(1, log.Count("[Warning] Warning! There is no Level Data on the adventure manager in the scene!"));

				// Each stage destroys the previous manager first, so GoToScene sees only the newly
				// added one.
				UnityEngine.Object.DestroyImmediate(adventure);
				GameScene.Set(start, "_beginningLevel", level);
				List<TileDataAsset> tiles = level.LevelTileData;
				// An empty tile list leaves no tile for the completion index; the original list is
				// kept in tiles to restore it.
				GameScene.Set(level, "_levelTileData", new List<TileDataAsset>());
				adventure = new GameObject("Adventure Manager");
				adventure.AddComponent<AdventureManager>();
				go.GoToScene();
				Assert.Equal(1, log.Count("[Warning] Warning! There is no Tile Data within the Level Data for the current completion index!"));

				UnityEngine.Object.DestroyImmediate(adventure);
				GameScene.Set(level, "_levelTileData", tiles);
				// This stage calls no GoToScene; stepping and a Space tap are what bring up a
				// GameController.
				new GameObject("Adventure Manager").AddComponent<AdventureManager>();
				Engine.Step();
				Device.Tap("Space");
				Engine.Step();
				Engine.Step();
				Assert.NotNull(GameController.Instance);
				// Counted over the whole test: the earlier stages log warnings, and none of them
				// count as errors.
				Assert.Equal(0, log.Count("[Error]"));
			}
		}
	}
}
