/*
 * Runs the phase in which units take their activations one turn at a time until the turn order
 * runs out. Start publishes the state through the static Instance, creates an
 * ActivationController, starts the turn order's activation phase and begins the first turn. A turn
 * goes to the AI for AI players or spawn point tokens, and to the ActivationController for humans.
 * CommitActivation locks in the acting unit. UnitActivationHasEnded clears it and runs queued
 * combat actions, then ContinuePrimaryActivationPhase starts the next turn or, once TurnOrder
 * reports no valid turn, moves to SecondaryActivationPhase.
 */
using UnityEngine;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using SolroRel.Abilities;
using SolroRel.CameraSystem;
using SolroRel.AI;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.UnitGroups;
using SolroRel.UI;
using SolroRel.UI.Menus;
using SolroRel.PlayerSettingsData;
using SolroRel.SFX;

namespace SolroRel.GameStates
{
	public class PrimaryActivationPhase : GameState
	{
		/// <summary>
		/// Static handle to the running phase. It is set only in Start and reset to null in End.
		/// </summary>
		private static PrimaryActivationPhase _instance = null;

		/// <summary>
		/// Created fresh in Start and nulled in End. Most handlers below check it for null, so
		/// input that arrives after End is dropped.
		/// </summary>
		private ActivationController activationController;

		/// <summary>
		/// True from CommitActivation until ResetPropertiesForNewTurn. While it is set,
		/// CommitActivation refuses any further commit.
		/// </summary>
		private bool _committedToActivation = false;
		private IUnitScript _activatedUnit;
		/// <summary>
		/// Kept across activations while the group still has non-activated members, and cleared in
		/// UnitActivationHasEnded once NonActivatedMemberCount reaches 0.
		/// </summary>
		private UnitGroup _activatedUnitGroup;
		private ISquareScript _lastMouseOverSquare;

		public PrimaryActivationPhase(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}
		
		public override GameStateID ID
		{
			get
			{
				return GameStateID.PrimaryActionPhase;
			}
		}

		public static PrimaryActivationPhase Instance
		{
			get
			{
				return _instance;
			}
		}

		public bool CommittedToActivation
		{
			get
			{
				return _committedToActivation;
			}
		}

		public UnitGroup ActiveUnitGroup
		{
			get
			{
				return _activatedUnitGroup;
			}
		}

		#region GameState Methods

		public override void Start ()
		{
			_instance = this;

			activationController = new ActivationController (this);
			activationController.Start ();

			TurnOrder.Instance.StartUnitActivationPhase ();

			SelectionController.OnUnitSelected += UnitWasSelected;

			// The first turn starts after the selection subscription, so selections made during
			// that turn already reach UnitWasSelected.
			StartTurn ();
		}
		
		public override void End ()
		{
			_instance = null;

			activationController.End ();
			activationController = null;

			SelectionController.OnUnitSelected -= UnitWasSelected;

			// Also stops any AI activation still running when the phase is left.
			AIController.EndAIActivation ();
		}

		/// <summary>
		/// Runs after each activation ends, either directly or as the combat-queue callback. The
		/// per-turn flags are reset before CheckForNewTurn, so the next turn starts uncommitted.
		/// </summary>
		private void ContinuePrimaryActivationPhase() {
			ResetPropertiesForNewTurn ();

			TurnOrder.Instance.CheckForNewTurn ();

			if (TurnOrder.ValidTurn) {
				StartTurn ();
			} else {
				PrimaryActivationPhaseComplete ();
			}
		}

		private void PrimaryActivationPhaseComplete() {
			gameController.TransitionToNewGameState (new SecondaryActivationPhase (gameController, dungeonController, unitController));
		}

		#endregion

		#region Turn Control

		private void StartTurn()
		{
			// The AI also drives spawn point tokens, even when the active player is human. A
			// player type that is neither AI nor Human starts no turn.
			if (gameController.ActivePlayer.Type == PlayerType.AI || TurnOrder.CurrentTokenType == UnitGroupType.SpawnPoint) {
				StartAITurn ();
			} else if (gameController.ActivePlayer.Type == PlayerType.Human) {
				StartHumanTurn ();
			}
		}

		private void StartHumanTurn()
		{
			Debug.Log ("Starting Human Turn");

			InputController.ShowMouseIndicator ();

			if (activationController != null) {
				activationController.StartNewTurn (gameController.ActivePlayer.PlayerIndex);
			}
		}

		private void StartAITurn()
		{
			Debug.Log ("Starting AI Turn");
			InputController.HideMouseIndicator ();

			// The handler gets this phase and the current token type, which distinguishes unit
			// groups from spawn point tokens.
			AIController.CreateAIActivationHandler (this, TurnOrder.CurrentTokenType);
		}

		private void ResetPropertiesForNewTurn() {
			_committedToActivation = false;

			activationController.ResetForNewTurn ();
		}

		#endregion

		#region Unit Selection

		private void UnitWasSelected(ICombatObject combatObject)
		{
			// Non-unit selections are ignored. A selected unit is handed to
			// AttemptToSetActiveUnit.
			if (combatObject != null && combatObject is IUnitScript) {
				activationController.AttemptToSetActiveUnit (combatObject as IUnitScript);
			}
		}

		#endregion

		#region Activation Management

		/// <summary>
		/// Only AI turns, spawn point tokens included, need a nudge to go on; human players drive
		/// the next step through input.
		/// </summary>
		public void UnitCompletedAnAction() {
			if (TurnOrder.IsAITurn) {
				AIController.ContinueAIUnitActivation ();
			}
		}

		/// <summary>
		/// Same AI-only forwarding as UnitCompletedAnAction, passing the sequence index through
		/// unchanged.
		/// </summary>
		public void UnitIsContinuingAnActionSequence(int actionSequenceIndex) {
			if (TurnOrder.IsAITurn) {
				AIController.ContinueAIUnitActionSequence (actionSequenceIndex);
			}
		}
		
		public void UnitActivationHasEnded() {
			if (_activatedUnit != null) {
				Debug.Log (string.Format ("Unit Activation Has Ended ({0}), checking for next turn or round over...", _activatedUnit.Name));
			} else {
				Debug.Log (string.Format ("Unit Activation Has Ended (null), checking for next turn or round over..."));
			}

			// Don't do anything if Encounter is over.
			if (gameController.EncounterHasEnded) {
				return;
			}

			// Cleanup order: stop the AI, clear the controller, then report completion to the
			// unit, but only while it is still a valid target.
			AIController.EndAIActivation ();

			activationController.ClearAll ();

			if (_activatedUnit != null && _activatedUnit.IsValidTarget) {
				_activatedUnit.ActivationComplete ();
			}

			_activatedUnit = null;

			// For example, a group with members still to act (count 2) stays active for the next
			// commit; at 0 it is dropped.
			if (_activatedUnitGroup != null && _activatedUnitGroup.NonActivatedMemberCount == 0) {
				_activatedUnitGroup = null;
			}

			// AI turns get a short pause only when nothing else is queued: 0.4 s on Slow game
			// speed, 0.15 s otherwise.
			if (TurnOrder.IsAITurn && CombatController.PendingActionsCount == 0) {
				if (PlayerSettings.GameSpeed == GameSpeed.Slow) {
					CombatController.AddWaitAction (0.4f);
				} else {
					CombatController.AddWaitAction (0.15f);
				}
			}

			// ContinuePrimaryActivationPhase runs once either way: as the queue's completion
			// callback, or immediately when the queue is empty.
			if (CombatController.PendingActionsCount > 0) {
				CombatController.RunCombatQueue (ContinuePrimaryActivationPhase);
			} else {
				ContinuePrimaryActivationPhase ();
			}	
		}

		public void CommitActivation(IUnitScript unitToActivate)
		{
			// Refuses a second commit in the same turn, a commit while another unit is still
			// active, and a null unit.
			if (_committedToActivation
				|| _activatedUnit != null
				|| unitToActivate == null) {
				return;
			}

			Debug.Log (string.Format ("Commited to unit activation: {0}", unitToActivate.Name));

			_committedToActivation = true;
			_activatedUnit = unitToActivate;

			_activatedUnit.CommittedToActivation();

			// The group is read from the unit and passed to TurnOrder to record the commit.
			_activatedUnitGroup = _activatedUnit.UnitGroup;
			TurnOrder.Instance.CommittedToActivation (_activatedUnitGroup);
		}
		
		#endregion

		#region IGameStateInput Methods

		public override void UnitActionConfirmationPressed (bool confirm)
		{
			// The controller is null before Start and after End; the same guard recurs in the
			// handlers below.
			if (activationController == null) {
				return;
			}

			activationController.UnitActionConfirmationPressed (confirm);
		}

		public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
		{
			_lastMouseOverSquare = squareScript;
			if (activationController != null) {
				activationController.MouseEnteredNewSquare (squareScript, mousePoint);
			}
		}

		public override void MousePrimaryPressed ()
		{
			if (activationController == null) {
				return;
			}

			// A primary press that is not aiming and not over the UI first selects whatever
			// occupies the last hovered square. The press is then still forwarded to the
			// controller.
			if (!activationController.Aiming
				&& !InputController.IsPointerOverUI
				&& _lastMouseOverSquare != null) {
				SelectionController.SelectUnit (_lastMouseOverSquare.OccupyingObject, false);
			}

			activationController.MousePrimaryPressed ();
		}

		public override void MousePrimaryReleased (float holdTime)
		{
			if (activationController == null) {
				return;
			}

			activationController.MousePrimaryReleased ();
		}

		public override void MousePrimaryDouble ()
		{
			if (activationController == null) {
				return;
			}

			activationController.MousePrimaryDoubleClick ();
		}

		public override void MouseSecondaryPressed ()
		{
			// A right press always clears the selection, even when no controller exists.
			SelectionController.ClearSelection (false);
		}

		public override void MouseSecondaryReleased (float holdTime)
		{
			if (activationController == null) {
				return;
			}

			activationController.MouseSecondaryReleased (holdTime);
		}

		public override void KeyboardPrimaryCycleNext ()
		{
			if (activationController == null) {
				return;
			}

			activationController.CycleNext ();
		}
		
		public override void KeyboardPrimaryCyclePrev ()
		{
			if (activationController == null) {
				return;
			}

			activationController.CyclePrev ();
		}

		public override void KeyboardEscape ()
		{
			if (activationController == null) {
				return;
			}

			activationController.EscapePressed ();
		}

		public override void KeyboardOpenUnitActionWheelPressed ()
		{
			// The action wheel is blocked while combat runs, while the activation controller has
			// pending actions, or while the active unit is being dragged.
			if (activationController == null
				|| CombatController.InProgress 
				|| ActivationController.Instance.HasPendingActions 
				|| ActionController.IsDraggingActiveUnit) {
				
				return;
			}

			GameSceneMenuController.Instance.ShowActionWheelForUnit (activationController);

		}

		public override void GamepadConfirmButtonPressed() {
			if (activationController == null) {
				return;
			}

			// Gamepad confirm mirrors the mouse press by selecting the occupant of the cursor
			// square unless aiming, but without the over-UI check.
			if (_lastMouseOverSquare != null && !activationController.Aiming) {
				SelectionController.SelectUnit (_lastMouseOverSquare.OccupyingObject, false);
			}

			activationController.GamepadConfirmButtonPressed ();
		}

		public override void GamepadCancelButtonPressed() {
			if (activationController == null) {
				return;
			}

			activationController.GamepadCancelButtonPressed ();
		}

		/// <summary>
		/// Info and compare have empty overrides, so they do nothing in this phase.
		/// </summary>
		public override void GamepadInfoButtonPressed ()
		{
		}

		public override void GamepadCompareButtonPressed ()
		{
		}

		public override void GamepadPrimaryCycleNext ()
		{
			if (activationController == null) {
				return;
			}

			activationController.CycleNext ();
		}

		public override void GamepadPrimaryCyclePrev ()
		{
			if (activationController == null) {
				return;
			}

			activationController.CyclePrev ();
		}

		public override void GamepadPrimaryNav (Vector2 axisInput, NavDir navDir)
		{
			// Cursor movement works whether or not a controller exists.
			InputController.Instance.UpdateCursorPos (axisInput);
		}

		public override void GamepadPrimaryContextMenuPressed ()
		{
			// Unlike the keyboard path, only the combat check applies here. Releasing the button
			// closes the wheel again.
			if (activationController == null || CombatController.InProgress) {
				return;
			}

			GameSceneMenuController.Instance.ShowActionWheelForUnit (activationController);
		}

		public override void GamepadPrimaryContextMenuReleased ()
		{
			GameSceneMenuController.CloseMenu (GameSceneMenuID.UnitActionWheel);
		}

		public override void GamepadSecondaryContextMenuPressed ()
		{
			// The backpack stays open only while the secondary context button is held.
			BackpackMenu.OpenBackpack ();
		}

		public override void GamepadSecondaryContextMenuReleased ()
		{
			BackpackMenu.CloseBackpack ();
		}

		#endregion

		#region IGameStateCommands Methods

		public override void SetUnitAsActive(IUnitScript unit) {
			if (activationController == null) {
				return;
			}

			activationController.SetUnitAsActiveCommand (unit);
		}

		/// <summary>
		/// Only the squares are forwarded; the unit argument is not passed on. The aim commands
		/// below do the same with ability and target.
		/// </summary>
		public override void MoveToSquare(IUnitScript unit, ISquareScript square, ISquareScript lastSquare) {
			if (activationController == null) {
				return;
			}

			activationController.MoveToSquareCommand (square, lastSquare);
		}

		public override void CompleteMove(IUnitScript unit, ISquareScript square) {
			if (activationController == null) {
				return;
			}

			activationController.CompleteMoveCommand (square);
		}

		public override void AimAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target) {
			if (activationController == null) {
				return;
			}

			activationController.AimActionCommand (ability, target);
		}

		public override void CompleteAimedAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target) {
			if (activationController == null) {
				return;
			}

			activationController.CompleteAimedActionCommand (ability, target);
		}

		public override void SetUnitActivationType(UnitActivationType unitActivationType) {
			if (activationController == null) {
				return;
			}

			activationController.SetUnitActivationType (unitActivationType);
		}

		public override void SkipCurrentActionStep(IUnitScript unit) {
			if (activationController == null) {
				return;
			}

			// The skip commands, unlike move and aim, do pass the unit on.
			activationController.SkipCurrentActionStep (unit);
		}

		public override void SkipMoveAction(IUnitScript unit) {
			if (activationController == null) {
				return;
			}

			activationController.SkipMoveCommand (unit);
		}

		public override void SkipAimedAction(IUnitScript unit) {
			if (activationController == null) {
				return;
			}

			activationController.SkipActionCommand (unit);
		}

		#endregion
	}
}
