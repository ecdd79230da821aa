/*
 * Turns gamepad events into calls on the InputController. Confirm, cancel, primary navigation and
 * the primary context menu release go to their own InputController methods. Most other buttons
 * reach the game state through SendToGameState, and the second and third sticks reach the camera
 * through SendToCamera. The playerIndex each override receives is never passed on, so every
 * gamepad drives the same controller.
 */
namespace SolroRel.InputLayer
{
	using SolroRel.InputLayer.RawInput;
	using UnityEngine;

	/// <summary>
	/// Gamepad control: buttons and sticks go to the InputController, and the hovered square follows the
	/// gamepad cursor instead of the mouse. Any mouse button press asks to switch back to mouse control.
	/// </summary>
	public class GamepadMode : InputMode
	{
		/// <summary>
		/// Set only by the constructor, and every override calls through it, so a null controller
		/// would throw on the first input.
		/// </summary>
		protected InputController inputController;

		/// <summary>
		/// The mode registers under InputModeID.Gamepad, and the raw input controller goes on to
		/// the base class.
		/// </summary>
		public GamepadMode(InputController inputController, RawInputController rawInput)
			: base(InputModeID.Gamepad, rawInput)
		{
			this.inputController = inputController;
		}

		/// <summary>
		/// This mode does not change modes itself; it only hands the request to the
		/// InputController.
		/// </summary>
		protected override void OnAnyMouseInput()
		{
			inputController.AttemptToSwitchToMouseAndKeyboardMode();
		}

		public override void GamepadConfirmButtonPressed(int playerIndex) { inputController.GamepadConfirm(); }
		public override void GamepadCancelButtonPressed(int playerIndex) { inputController.GamepadCancel(); }
		public override void GamepadInfoButtonPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadInfoButtonPressed()); }
		public override void GamepadCompareButtonPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadCompareButtonPressed()); }
		public override void GamepadStartButtonPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadStartButtonPressed()); }
		public override void GamepadBackButtonPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadBackButtonPressed()); }
		public override void GamepadCycleNext(int playerIndex) { inputController.SendToGameState(state => state.GamepadPrimaryCycleNext()); }
		public override void GamepadCyclePrev(int playerIndex) { inputController.SendToGameState(state => state.GamepadPrimaryCyclePrev()); }
		/// <summary>
		/// Primary stick vectors arrive already dead-zoned by RawInputController and go to the
		/// controller unchanged.
		/// </summary>
		public override void GamepadPrimaryNav(int playerIndex, Vector2 axisInput) { inputController.GamepadPrimaryNav(axisInput); }
		/// <summary>
		/// The secondary stick pans the camera and the tertiary stick rotates it, both with the raw
		/// stick vector.
		/// </summary>
		public override void GamepadSecondaryNav(int playerIndex, Vector2 axisInput) { inputController.SendToCamera(camera => camera.GamepadCameraMove(axisInput)); }
		public override void GamepadTertiaryNav(int playerIndex, Vector2 axisInput) { inputController.SendToCamera(camera => camera.GamepadCameraRotate(axisInput)); }
		public override void GamepadPrimaryContextMenuPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadPrimaryContextMenuPressed()); }
		/// <summary>
		/// The release goes to the InputController directly, while the press on the line above goes
		/// to the game state.
		/// </summary>
		public override void GamepadPrimaryContextMenuReleased(int playerIndex) { inputController.GamepadPrimaryContextMenuReleased(); }
		public override void GamepadSecondaryContextMenuPressed(int playerIndex) { inputController.SendToGameState(state => state.GamepadSecondaryContextMenuPressed()); }
		/// <summary>
		/// Both the press and the release of the secondary context menu go to the game state,
		/// unlike the primary one.
		/// </summary>
		public override void GamepadSecondaryContextMenuReleased(int playerIndex) { inputController.SendToGameState(state => state.GamepadSecondaryContextMenuReleased()); }
		public override void GamepadZoomToggle(int playerIndex) { inputController.SendToCamera(camera => camera.GamepadZoomToggle()); }
	}
}
