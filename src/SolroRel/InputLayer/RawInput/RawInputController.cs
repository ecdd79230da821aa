/*
 * Polls one Rewired player every frame and turns its state into C# events. A mouse move is found
 * by comparing Input.mousePosition with the last frame's position. Scroll fires while its axis is
 * nonzero, and buttons fire on their down, up or double-click frame. Each of the three sticks
 * fires every frame it is held past the dead zone. An event with no subscriber is skipped. Awake
 * must have run before Update, since Update reads the player that Awake fetches.
 */
namespace SolroRel.InputLayer.RawInput
{
	using Rewired;
	using UnityEngine;

	/// <summary>
	/// Reads the player's Rewired actions once per frame and raises an event for each press, release,
	/// double click, scroll and held stick. Gamepad events carry the Rewired player id.
	/// </summary>
	public class RawInputController : MonoBehaviour
	{
		/// <summary>
		/// Only Rewired player 0 is read, and the gamepad events pass this same id, so every
		/// handler sees index 0.
		/// </summary>
		const int PLAYER_ID = 0;
		/// <summary>
		/// Stick input below this length is ignored as drift.
		/// </summary>
		const float STICK_DEAD_ZONE = 0.2f;

		/// <summary>
		/// Fetched in Awake; Update dereferences it on every frame without a check.
		/// </summary>
		Player _player;
		/// <summary>
		/// The position seen on the last frame. A move event fires only when the new position
		/// differs, so a still mouse raises nothing.
		/// </summary>
		Vector3 _lastMousePosition;

		public event MouseMoved OnMouseMoved;
		public event MouseScroll OnMouseScroll;
		public event MousePrimaryDouble OnMousePrimaryDouble;
		public event MousePrimaryPressed OnMousePrimaryPressed;
		public event MousePrimaryReleased OnMousePrimaryReleased;
		public event MouseSecondaryPressed OnMouseSecondaryPressed;
		public event MouseSecondaryReleased OnMouseSecondaryReleased;
		public event MouseSecondaryDouble OnMouseSecondaryDouble;
		public event MouseTertiaryPressed OnMouseTertiaryPressed;
		public event MouseTertiaryReleased OnMouseTertiaryReleased;
		public event MouseTertiaryDouble OnMouseTertiaryDouble;
		public event KeyboardCycleNext OnKeyboardCycleNext;
		public event KeyboardCyclePrev OnKeyboardCyclePrev;
		public event KeyboardEscape OnKeyboardEscape;
		public event HighlightFloatingUIPressed OnHighlightFloatingUIPressed;
		public event HighlightFloatingUIReleased OnHighlightFloatingUIReleased;
		public event OpenUnitActionWheelPressed OnOpenUnitActionWheelPressed;
		public event OpenUnitActionWheelReleased OnOpenUnitActionWheelReleased;
		/// <summary>
		/// Gamepad events carry the player id. Mouse and keyboard events carry nothing, or only the
		/// position or the scroll amount.
		/// </summary>
		public event GamepadConfirmPressed OnGamepadConfirmPressed;
		public event GamepadCancelPressed OnGamepadCancelPressed;
		public event GamepadComparePressed OnGamepadComparePressed;
		public event GamepadInfoPressed OnGamepadInfoPressed;
		public event GamepadStartPressed OnGamepadStartPressed;
		public event GamepadBackPressed OnGamepadBackPressed;
		public event GamepadCycleNext OnGamepadCycleNext;
		public event GamepadCyclePrev OnGamepadCyclePrev;
		public event GamepadPrimaryNav OnGamepadPrimaryNav;
		public event GamepadSecondaryNav OnGamepadSecondaryNav;
		public event GamepadTertiaryNav OnGamepadTertiaryNav;
		public event PrimaryContextMenuPressed OnPrimaryContextMenuPressed;
		public event PrimaryContextMenuReleased OnPrimaryContextMenuReleased;
		public event SecondaryContextMenuPressed OnSecondaryContextMenuPressed;
		public event SecondaryContextMenuReleased OnSecondaryContextMenuReleased;
		public event GamepadZoomToggle OnGamepadZoomToggle;

		void Awake()
		{
			// Turning off GUI layout spares Unity the layout pass for OnGUI, which this component
			// does not define.
			useGUILayout = false;
			_player = ReInput.players.GetPlayer(PLAYER_ID);
			// Seeding with the current position keeps the first Update from reporting a move the
			// mouse never made.
			_lastMousePosition = Input.mousePosition;
		}

		void Update()
		{
			Vector3 mousePosition = Input.mousePosition;
			// The vectors are compared exactly, so any change of position, however small, counts
			// as a move.
			if (mousePosition != _lastMousePosition)
			{
				_lastMousePosition = mousePosition;
				if (OnMouseMoved != null) OnMouseMoved(mousePosition);
			}

			float scroll = _player.GetAxis("MouseScroll");
			// The signed axis value is passed through, so handlers see the scroll direction in its
			// sign.
			if (scroll != 0f && OnMouseScroll != null) OnMouseScroll(scroll);

			// Within one frame a press is raised before a double click and a release. The second
			// press of a double click raises both OnMousePrimaryPressed and OnMousePrimaryDouble.
			if (_player.GetButtonDown("MousePrimary") && OnMousePrimaryPressed != null) OnMousePrimaryPressed();
			if (_player.GetButtonDoubleClickDown("MousePrimary") && OnMousePrimaryDouble != null) OnMousePrimaryDouble();
			if (_player.GetButtonUp("MousePrimary") && OnMousePrimaryReleased != null) OnMousePrimaryReleased();
			if (_player.GetButtonDown("MouseSecondary") && OnMouseSecondaryPressed != null) OnMouseSecondaryPressed();
			if (_player.GetButtonDoubleClickDown("MouseSecondary") && OnMouseSecondaryDouble != null) OnMouseSecondaryDouble();
			if (_player.GetButtonUp("MouseSecondary") && OnMouseSecondaryReleased != null) OnMouseSecondaryReleased();
			if (_player.GetButtonDown("MouseTertiary") && OnMouseTertiaryPressed != null) OnMouseTertiaryPressed();
			if (_player.GetButtonDoubleClickDown("MouseTertiary") && OnMouseTertiaryDouble != null) OnMouseTertiaryDouble();
			if (_player.GetButtonUp("MouseTertiary") && OnMouseTertiaryReleased != null) OnMouseTertiaryReleased();

			// Cycle and escape fire on press only. The floating UI highlight and the action wheel
			// also report their release, so a handler can act for as long as the key is held.
			if (_player.GetButtonDown("CycleNext") && OnKeyboardCycleNext != null) OnKeyboardCycleNext();
			if (_player.GetButtonDown("CyclePrev") && OnKeyboardCyclePrev != null) OnKeyboardCyclePrev();
			if (_player.GetButtonDown("Escape") && OnKeyboardEscape != null) OnKeyboardEscape();
			if (_player.GetButtonDown("HighlightFloatingUI") && OnHighlightFloatingUIPressed != null) OnHighlightFloatingUIPressed();
			if (_player.GetButtonUp("HighlightFloatingUI") && OnHighlightFloatingUIReleased != null) OnHighlightFloatingUIReleased();
			if (_player.GetButtonDown("OpenUnitActionWheel") && OnOpenUnitActionWheelPressed != null) OnOpenUnitActionWheelPressed();
			if (_player.GetButtonUp("OpenUnitActionWheel") && OnOpenUnitActionWheelReleased != null) OnOpenUnitActionWheelReleased();

			// Each gamepad button fires once, on the frame it goes down.
			if (_player.GetButtonDown("GamepadConfirm") && OnGamepadConfirmPressed != null) OnGamepadConfirmPressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadCancel") && OnGamepadCancelPressed != null) OnGamepadCancelPressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadCompare") && OnGamepadComparePressed != null) OnGamepadComparePressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadInfo") && OnGamepadInfoPressed != null) OnGamepadInfoPressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadStart") && OnGamepadStartPressed != null) OnGamepadStartPressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadBack") && OnGamepadBackPressed != null) OnGamepadBackPressed(PLAYER_ID);
			if (_player.GetButtonDown("GamepadCycleNext") && OnGamepadCycleNext != null) OnGamepadCycleNext(PLAYER_ID);
			if (_player.GetButtonDown("GamepadCyclePrev") && OnGamepadCyclePrev != null) OnGamepadCyclePrev(PLAYER_ID);
			// The two context menus are the only gamepad actions that also raise a release event.
			if (_player.GetButtonDown("PrimaryContextMenu") && OnPrimaryContextMenuPressed != null) OnPrimaryContextMenuPressed(PLAYER_ID);
			if (_player.GetButtonUp("PrimaryContextMenu") && OnPrimaryContextMenuReleased != null) OnPrimaryContextMenuReleased(PLAYER_ID);
			if (_player.GetButtonDown("SecondaryContextMenu") && OnSecondaryContextMenuPressed != null) OnSecondaryContextMenuPressed(PLAYER_ID);
			if (_player.GetButtonUp("SecondaryContextMenu") && OnSecondaryContextMenuReleased != null) OnSecondaryContextMenuReleased(PLAYER_ID);
			if (_player.GetButtonDown("GamepadZoomToggle") && OnGamepadZoomToggle != null) OnGamepadZoomToggle(PLAYER_ID);

			// Sticks fire on every frame they are held, not once per push, so handlers get a
			// continuous stream. A vector zeroed by Stick raises nothing.
			Vector2 primaryNav = Stick("PrimaryNavX", "PrimaryNavY");
			if (primaryNav != Vector2.zero && OnGamepadPrimaryNav != null) OnGamepadPrimaryNav(PLAYER_ID, primaryNav);
			Vector2 secondaryNav = Stick("SecondaryNavX", "SecondaryNavY");
			if (secondaryNav != Vector2.zero && OnGamepadSecondaryNav != null) OnGamepadSecondaryNav(PLAYER_ID, secondaryNav);
			Vector2 tertiaryNav = Stick("TertiaryNavX", "TertiaryNavY");
			if (tertiaryNav != Vector2.zero && OnGamepadTertiaryNav != null) OnGamepadTertiaryNav(PLAYER_ID, tertiaryNav);
		}

		/// <summary>
		/// Reads both axes as one vector and compares its squared length with the squared dead
		/// zone, which avoids a square root. For example, (0.1, 0.15) has a squared length of
		/// 0.0325, below 0.04, so it returns zero. (0.15, 0.15) gives 0.045 and is returned
		/// unchanged, not rescaled.
		/// </summary>
		Vector2 Stick(string xActionName, string yActionName)
		{
			Vector2 axis = _player.GetAxis2D(xActionName, yActionName);
			return axis.x * axis.x + axis.y * axis.y < STICK_DEAD_ZONE * STICK_DEAD_ZONE ? Vector2.zero : axis;
		}
	}
}
