/*
 * Lets the human player rearrange heroes on the encounter's hero token positions before the first
 * round. The step is skipped when a tutorial asks for it or when player 0 is AI. Start fetches the
 * formation controller, draws the token squares as the allowed zone and subscribes to unit
 * selection. The input handlers forward to that controller until the formation is confirmed.
 * ConfirmHeroFormation sets a one-way flag and moves to RoundReset, and End undoes the camera,
 * selection, subscription and zone drawing.
 */
using UnityEngine;
using System.Collections.Generic;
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
using SolroRel.Tutorials;
using SolroRel.SFX;

namespace SolroRel.GameStates
{
	public class HeroFormationSetup : GameState
	{
		private HeroFormationController heroFormationController;
		/// <summary>
		/// One-way latch set by ConfirmHeroFormation. It blocks a repeat transition and turns every
		/// input handler below into a no-op afterwards.
		/// </summary>
		private bool finishedFormationAdjustment;

		public HeroFormationSetup(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.HeroFormationSetup;
			}
		}

		public override void Start ()
		{
			// Fetched before the branch, so the field is also set on both skip paths, where End
			// still calls heroFormationController.End.
			heroFormationController = gameController.GetComponentInChildren<HeroFormationController> ();

			if (TutorialController.Instance
				&& TutorialController.Instance.IgnoreFormationSetup) {
				ConfirmHeroFormation ();
			} else if (gameController.Players [0].Type == PlayerType.AI) {
				ConfirmHeroFormation ();
			} else {
				SimpleCameraControls.SetFollowPosition (UnitController.GetAverageHeroPosition ());

				UnitController.HideUnitCircles ();
				SpawnPointController.HideUnitCircles ();

				// Each hero token's GridPos becomes an allowed placement square, kept in token
				// order; for example, three tokens give a three-entry array.
				HeroToken[] heroTokens = gameController.LoadedTileData.EncounterData.HeroTokens;

				GridPoint[] tokenPositions = new GridPoint[heroTokens.Length];
				for (int i = 0; i < heroTokens.Length; i++) {
					tokenPositions [i] = heroTokens [i].GridPos;
				}

				heroFormationController.Setup (this, tokenPositions);

				SelectionController.OnUnitSelected += UnitWasSelected;

				// The Color constructor takes 0-1 channels, so each 0-255 value is divided by 255.
				BoardInformationDisplay.DrawMovementZone (new List<GridPoint> (tokenPositions), new Color (50f / 255f, 108f / 255f, 111f / 255f));

				// In gamepad cursor mode, a first cycle is run right away so a unit is already
				// selected when the step opens.
				if (InputController.GamepadCursorMode) {
					SelectionController.CycleNextCanReceiveDice (0);
				}
			}
		}

		public override void End ()
		{
			// Teardown mirrors Start: selection cleared, camera follow dropped, controller ended
			// and released, handler unsubscribed and the drawn zone cleared.
			SelectionController.ClearSelection (false);
			SimpleCameraControls.ClearFollowTarget ();

			heroFormationController.End ();
			heroFormationController = null;

			SelectionController.OnUnitSelected -= UnitWasSelected;

			BoardInformationDisplay.ClearAll ();
		}

		#region Unit Selection

		private void UnitWasSelected(ICombatObject combatObject)
		{
			// Selection feedback here (sound, camera follow, cursor jump) applies only in gamepad
			// cursor mode; mouse selections get none of it from this handler.
			if (!InputController.GamepadCursorMode) {
				return;
			}

			// Objects that are not units are ignored. Heroes get one sound effect and every other
			// allegiance gets the other, played at the unit's square.
			if (combatObject != null && combatObject is IUnitScript) {
				if (combatObject.Allegiance == Allegiance.Heroes) {
					AudioController.PlaySoundEffect (SoundEffectID.HeroUnitSelected, combatObject.CurrentSquare.WorldPos);
				} else {
					AudioController.PlaySoundEffect (SoundEffectID.ConsulUnitSelected, combatObject.CurrentSquare.WorldPos);
				}

				SimpleCameraControls.SetFollowTarget ((combatObject as IUnitScript).UnitGraphicsTransform);

				InputController.MoveCursorToPoint (combatObject.GridPoint);
			}
		}

		#endregion

		public void ConfirmHeroFormation()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			finishedFormationAdjustment = true;

			gameController.TransitionToNewGameState (new RoundReset (gameController, dungeonController, unitController));
		}

		#region IGameStateInput Methods

		public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
		{
			heroFormationController.MouseEnteredNewSquare (squareScript);
		}

		public override void MousePrimaryPressed ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			heroFormationController.MousePrimaryPressed ();
		}

		public override void MousePrimaryReleased (float holdTime)
		{
			if (finishedFormationAdjustment) {
				return;
			}

			heroFormationController.MousePrimaryReleased ();
		}

		public override void GamepadConfirmButtonPressed ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			heroFormationController.GamepadConfirmPressed ();
		}

		public override void GamepadCancelButtonPressed ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			heroFormationController.GamepadCancelPressed ();
		}

		public override void GamepadStartButtonPressed ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			ConfirmHeroFormation ();
		}

		/// <summary>
		/// Back first cancels an in-progress drag by reusing the cancel handler. Only when nothing
		/// is being dragged does it clear an existing selection.
		/// </summary>
		public override void GamepadBackButtonPressed ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			if (heroFormationController.DraggingUnit) {
				GamepadCancelButtonPressed ();
			} else if (SelectionController.AnObjectIsSelected) {
				SelectionController.ClearSelection (false);
			}
		}

		public override void GamepadPrimaryCycleNext ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			// Cycles with a fixed index 0, whereas SetupPhase passes the current turn-order player
			// index.
			SelectionController.CycleNextCanReceiveDice (0);
		}

		public override void GamepadPrimaryCyclePrev ()
		{
			if (finishedFormationAdjustment) {
				return;
			}

			SelectionController.CyclePrevCanReceiveDice (0);
		}

		public override void GamepadPrimaryNav (Vector2 axisInput, NavDir navDir)
		{
			if (finishedFormationAdjustment) {
				return;
			}
			InputController.Instance.UpdateCursorPos (axisInput);
		}

		#endregion

	}
}
