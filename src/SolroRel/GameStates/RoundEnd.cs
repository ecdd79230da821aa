/*
 * Closes a round. It ticks status effects on units and spawn points, fires OnRoundEnd abilities
 * and notifies the game controller. It then waits for any queued combat actions before moving to
 * RoundReset.
 */
using UnityEngine;
using SolroRel.DiceSystem;
using SolroRel.Units;
using SolroRel.CameraSystem;
using SolroRel.Zones;
using SolroRel.GridSystem;
using SolroRel.DungeonSystem;
using SolroRel.UnitGroups;
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.AI;
using SolroRel.TurnOrderSystem;

namespace SolroRel.GameStates
{
	public class RoundEnd : GameState
	{
		public RoundEnd(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.RoundEnd;
			}
		}

		public override void Start ()
		{
			Debug.Log (string.Format ("<color=yellow>Round {0} has ended.</color>", GameController.Instance.RoundCount));

			UnitController.Instance.TickStatusEffects ();
			SpawnPointController.Instance.TickStatusEffects ();

			UnitController.Instance.TriggerAbilitiesOfTriggerType (AbilityTriggerType.OnRoundEnd);

			GameController.Instance.RoundHasEnded ();

			// When the combat queue holds actions, the transition runs as its completion callback;
			// otherwise it runs at once.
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
			gameController.TransitionToNewGameState (new RoundReset (gameController, dungeonController, unitController));
		}

	}
}
