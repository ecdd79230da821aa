/*
 * The set of input events InputController hands to the current game state once the open menu, the
 * active tutorial and any consumable action in use have let them through. Mouse releases carry how
 * long the button was held, and gamepad navigation carries both the raw stick vector and its
 * eight-way direction.
 */
using UnityEngine;

namespace SolroRel.GameStates
{
	/// <summary>
	/// The player's input, handed to the current game state.
	/// </summary>
	public interface IGameStateInput
	{
		void UnitActionConfirmationPressed(bool confirm);
		/// <summary>
		/// The square can be null while the point is still given, as when the cursor is moved to a
		/// point with no square.
		/// </summary>
		void MouseOverSquareChanged(ISquareScript squareScript, GridPoint mousePoint);
		void MouseMoved();
		void MousePrimaryPressed();
		void MousePrimaryReleased(float holdTime);
		void MousePrimaryDouble();
		void MouseSecondaryPressed();
		void MouseSecondaryReleased(float holdTime);
		void MouseSecondaryDouble();
		void MouseTertiaryPressed();
		void MouseTertiaryReleased(float holdTime);
		void MouseTertiaryDouble();
		void KeyboardPrimaryCycleNext();
		void KeyboardPrimaryCyclePrev();
		void KeyboardEscape();
		void KeyboardHighlightFloatingUIPressed();
		void KeyboardHighlightFloatingUIReleased();
		void KeyboardOpenUnitActionWheelPressed();
		void KeyboardOpenUnitActionWheelReleased();
		void GamepadConfirmButtonPressed();
		void GamepadCancelButtonPressed();
		void GamepadInfoButtonPressed();
		void GamepadCompareButtonPressed();
		void GamepadStartButtonPressed();
		void GamepadBackButtonPressed();
		void GamepadPrimaryCycleNext();
		void GamepadPrimaryCyclePrev();
		void GamepadSecondaryCycleNext();
		void GamepadSecondaryCyclePrev();
		/// <summary>
		/// navDir is the stick angle rounded to 45 degree steps, clockwise from North; stick input
		/// (1, 0) gives 90 degrees, step 2.
		/// </summary>
		void GamepadPrimaryNav(Vector2 axisInput, NavDir navDir);
		void GamepadSecondaryNav(Vector2 axisInput, NavDir navDir);
		void GamepadTertiaryNav(Vector2 axisInput, NavDir navDir);
		void GamepadPrimaryContextMenuPressed();
		void GamepadPrimaryContextMenuReleased();
		void GamepadSecondaryContextMenuPressed();
		void GamepadSecondaryContextMenuReleased();
	}
}
