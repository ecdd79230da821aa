/*
 * Opens a round. It refreshes unit circles, creates spawn unit groups, sets up turn-order tokens,
 * updates AI goals, fires OnRoundStart abilities and notifies the game controller. A 1.2 s wait is
 * queued, and the combat queue runs before moving to SetupPhase.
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
using SolroRel.Abilities;

namespace SolroRel.GameStates
{
	public class RoundStart : GameState
	{
		public RoundStart(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.RoundStart;
			}
		}

		public override void Start ()
		{
			Debug.Log (string.Format("<color=yellow>Round {0} has begun!</color>", GameController.Instance.RoundCount));

			UnitController.UpdateUnitCircles ();
			SpawnPointController.UpdateUnitCircles ();

			// Spawn groups are created before the turn order sets up this round's tokens.
			UnitGroupController.CreateNewSpawnUnitGroups ();
			TurnOrder.Instance.SetupTokensForNewRound ();

			AIController.UpdateAllAgentGoals ();

			UnitController.Instance.TriggerAbilitiesOfTriggerType (AbilityTriggerType.OnRoundStart);

			GameController.Instance.RoundHasBegan ();

			CombatController.AddWaitAction (1.2f);

			// The transition waits on the combat queue, which holds the wait just added plus
			// anything the triggered abilities queued.
			if (CombatController.PendingActionsCount > 0) {
				CombatController.RunCombatQueue (TransitionToNextState);
			} else { 
				TransitionToNextState ();
			}
		}
		
		public override void End ()
		{
		}

		private void TransitionToNextState() {
			gameController.TransitionToNewGameState (new SetupPhase (gameController, dungeonController, unitController));
		}
	}
}
