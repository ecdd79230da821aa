/*
 * Runs the dice assignment step of each round, or skips it. With no Consul units and no spawn
 * points, the game controller is told the phase was skipped and play goes straight to
 * PrimaryActivationPhase. A tutorial flag also skips it, but without that notice. Otherwise the
 * turn order enters dice assignment, and a DiceController found under the game controller takes
 * input until AllDiceHaveBeenAssigned is called. That call latches the phase closed and moves on
 * after a short queued wait.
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
using SolroRel.SFX;
using SolroRel.Tutorials;

namespace SolroRel.GameStates
{
	public class SetupPhase : GameState
	{
		private DiceController diceController;
		/// <summary>
		/// Latch set in AllDiceHaveBeenAssigned. The input handlers check it, so dice input during
		/// the closing wait is dropped.
		/// </summary>
		private bool finishedDiceAssignment = false;

		/// <summary>
		/// Updated on every hover, even after assignment ends, and used as the drop square when the
		/// primary button is released.
		/// </summary>
		private ISquareScript _lastMouseOverSquare;

		public SetupPhase(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.SetupPhase;
			}
		}

		public override void Start () {
			// For example, two Consul units and no spawn points give true; none of either give
			// false.
			bool validDicePhase = UnitController.Instance.GetAllegianceUnits (Allegiance.Consul).Count > 0
				|| SpawnPointController.Instance.GetAllSpawnPoints().Count > 0;

			if (!validDicePhase) {
				GameController.Instance.SkippedDicePhase ();
			}

			// The skip path neither sets up diceController nor subscribes to selection, yet End
			// still clears the selection and unsubscribes.
			if (!validDicePhase || (TutorialController.Instance
				&& TutorialController.Instance.IgnoreDicePhase)) {
				gameController.TransitionToNewGameState (new PrimaryActivationPhase (gameController, dungeonController, unitController));
			} else {
				SimpleCameraControls.SetFollowPosition (UnitController.GetAverageHeroPosition ());

				TurnOrder.Instance.StartDiceAssignmentPhase ();

				diceController = gameController.GetComponentInChildren<DiceController> ();
				diceController.Setup (this);

				SelectionController.OnUnitSelected += UnitWasSelected;
			}
		}

		public override void End () {
			diceController = null;

			SelectionController.ClearSelection (false);
			SelectionController.OnUnitSelected -= UnitWasSelected;

		}

		public void AllDiceHaveBeenAssigned() {
			finishedDiceAssignment = true;

			TurnOrder.Instance.HideIndicator ();

			// Queues a 0.8 s pause, so the transition goes through the combat queue's callback.
			CombatController.AddWaitAction (0.8f);

			if (CombatController.PendingActionsCount > 0) {
				CombatController.RunCombatQueue (TransitionToNextState);
			} else { 
				TransitionToNextState ();
			}
		}

		private void TransitionToNextState(){
			Debug.Log ("All dice have been assigned! Moving to Primary Activation Phase!");
			gameController.TransitionToNewGameState (new PrimaryActivationPhase (gameController, dungeonController, unitController));
		}

		#region Unit Selection

		private void UnitWasSelected(ICombatObject combatObject) {
			// The object is cast with as, so a selection that is not a unit reaches the dice
			// controller as null.
			diceController.SetSelectedUnit (combatObject as IUnitScript);
			if (combatObject.Allegiance == Allegiance.Heroes) {
				AudioController.PlaySoundEffect (SoundEffectID.HeroUnitSelected, combatObject.CurrentSquare.WorldPos);
			} else {
				AudioController.PlaySoundEffect (SoundEffectID.ConsulUnitSelected, combatObject.CurrentSquare.WorldPos);
			}

			// Change camera if Hero.
			if (combatObject.Allegiance == Allegiance.Heroes) {
				// The camera follows heroes only; other selections leave the camera where it is.
				SimpleCameraControls.SetFollowTarget ((combatObject as IUnitScript).UnitGraphicsTransform);
			}
		}

		#endregion

		#region IGameStateInput Methods

		public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
		{
			_lastMouseOverSquare = squareScript;
		}

		public override void MouseMoved ()
		{
			if (finishedDiceAssignment) {
				return;
			}

			diceController.MouseMoved ();
		}

		public override void MousePrimaryPressed ()
		{
			if (finishedDiceAssignment) {
				return;
			}

			diceController.MousePrimaryPressed ();
		}

		public override void MousePrimaryReleased (float holdTime)
		{
			if (finishedDiceAssignment) {
				return;
			}

			// The release goes to the square recorded by the last hover change, not to a fresh
			// lookup.
			diceController.ReleasedClickOverSquare (_lastMouseOverSquare);
		}

		#region Gamepad Methods

		public override void GamepadConfirmButtonPressed ()
		{
			if (finishedDiceAssignment) {
				return;
			}

			diceController.AssignSelectedDiceToSelectedUnit ();
		}

		public override void GamepadPrimaryCycleNext ()
		{
			if (finishedDiceAssignment) {
				return;
			}

			// Cycling uses the current turn-order player's index, unlike formation setup's fixed
			// 0.
			SelectionController.CycleNextCanReceiveDice (TurnOrder.CurrentPlayerIndex);
		}

		public override void GamepadPrimaryCyclePrev ()
		{
			if (finishedDiceAssignment) {
				return;
			}

			SelectionController.CyclePrevCanReceiveDice (TurnOrder.CurrentPlayerIndex);
		}

		public override void GamepadPrimaryNav (Vector2 axisInput, NavDir navDir)
		{
			if (finishedDiceAssignment) {
				return;
			}

			// Only navDir is passed on; axisInput is not.
			diceController.GamepadPrimaryNav (navDir);
		}

		#endregion

		#endregion
	}
}
