/*
 * Prepares an encounter in one pass and hands off: Start builds the dungeon grid, spawns the
 * encounter's units, creates spawn points and sets up level objectives, then moves straight to
 * hero formation setup. The state handles no input.
 */
using UnityEngine;
using SolroRel.DiceSystem;
using SolroRel.Units;
using SolroRel.CameraSystem;
using SolroRel.Zones;
using SolroRel.GridSystem;
using SolroRel.DungeonSystem;
using SolroRel.UnitGroups;
using SolroRel.Combat;
using SolroRel.AI;
using SolroRel.TurnOrderSystem;
using SolroRel.HeroFormation;
using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.UI;
using SolroRel.Tutorials;
using SolroRel.SFX;
using SolroRel.TileObjectives;
using SolroRel.UI.Menus;

namespace SolroRel.GameStates
{
	public class EncounterStart : GameState
	{
		public EncounterStart(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get {
				return GameStateID.EncounterStart;
			}
		}

		public override void Start ()
		{
			dungeonController.GenerateGrid ();
			unitController.SpawnUnitsForEncounter ();
			SpawnPointController.Instance.CreateSpawnPointsForEncounter ();
			LevelObjectivesController.SetupQuests ();
			// The transition is the last step, so HeroFormationSetup starts only after grid,
			// units, spawn points and quests are all in place.
			gameController.TransitionToNewGameState (new HeroFormationSetup (gameController, dungeonController, unitController));
		}

		public override void End ()
		{
		}
	}
}
