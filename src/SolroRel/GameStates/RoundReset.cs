/*
 * Clears per-turn properties on every unit and spawn point, then moves straight to RoundStart
 * without waiting or handling input. It follows both hero formation and every RoundEnd, so each
 * round begins from reset values.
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

namespace SolroRel.GameStates
{
	public class RoundReset : GameState
	{
		public RoundReset(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.RoundReset;
			}
		}

		public override void Start ()
		{
			UnitController.ResetTurnPropertiesForAllUnits ();
			SpawnPointController.ResetTurnPropertiesForAllSpawnPoints ();

			gameController.TransitionToNewGameState (new RoundStart (gameController, dungeonController, unitController));
		}
		
		public override void End ()
		{
		}
	}
}
