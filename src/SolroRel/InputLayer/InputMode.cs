/*
 * Defines a base for input modes that take raw input events from a RawInputController and handle
 * them through virtual methods. A mode receives nothing until Start subscribes its handlers to the
 * controller's events, and End removes the same handlers. The two must therefore be called as a
 * pair, once each. Otherwise a handler either runs twice per event or stays attached after the
 * mode is left. Every handler is empty by default, except that mouse button presses call
 * OnAnyMouseInput and most gamepad button presses call OnAnyGamepadInput, so a subclass can react
 * to a change of device without overriding each handler.
 */
namespace SolroRel.InputLayer
{
	using SolroRel.InputLayer.RawInput;
	using SolroRel.UI;
	using Rewired;
	using UnityEngine;

	/// <summary>
	/// Subclasses override only the handlers they need; any handler left alone keeps its empty or
	/// hook-calling body from here.
	/// </summary>
	public abstract class InputMode : IReceiveRawInput
	{
		/// <summary>
		/// Exposes the ID passed to the constructor, which is also what the creation log line
		/// prints.
		/// </summary>
		public InputModeID ID { get { return inputStateID; } }
		protected InputModeID inputStateID;

		/// <summary>
		/// Start and End both subscribe and unsubscribe against this field, so reassigning it
		/// between the two calls would leave the handlers attached to the old controller.
		/// </summary>
		protected RawInputController rawInput;

		/// <summary>
		/// Only stores its arguments and logs; no events are subscribed until Start is called.
		/// </summary>
		public InputMode(InputModeID inputStateID, RawInputController rawInput)
		{
			this.inputStateID = inputStateID;
			this.rawInput = rawInput;

			Debug.Log(string.Format("Create new InputMode: {0}", this.ID));
		}

        /// <summary>
        /// Subscribes each handler to its matching raw event. C# events keep duplicate delegates,
        /// so calling this twice without End in between makes every event reach the mode twice. An
        /// override that does not call base makes no subscriptions at all.
        /// </summary>
        public virtual void Start()
        {
            rawInput.OnMouseMoved += this.MouseMoved;
            rawInput.OnMouseScroll += this.MouseScroll;
            rawInput.OnMousePrimaryDouble += this.MousePrimaryDouble;
            rawInput.OnMousePrimaryPressed += this.MousePrimaryPressed;
            rawInput.OnMousePrimaryReleased += this.MousePrimaryReleased;
            rawInput.OnMouseSecondaryPressed += this.MouseSecondaryPressed;
            rawInput.OnMouseSecondaryReleased += this.MouseSecondaryReleased;
            rawInput.OnMouseSecondaryDouble += this.MouseSecondaryDouble;
			rawInput.OnMouseTertiaryPressed += this.MouseTertiaryPressed;
			rawInput.OnMouseTertiaryReleased += this.MouseTertiaryReleased;
			rawInput.OnMouseTertiaryDouble += this.MouseTertiaryDouble;
            // The keyboard cycle events land on the handlers with Primary in their names; no other
            // handler receives them.
            rawInput.OnKeyboardCycleNext += this.KeyboardPrimaryCycleNext;
            rawInput.OnKeyboardCyclePrev += this.KeyboardPrimaryCyclePrev;
            rawInput.OnKeyboardEscape += this.KeyboardEscape;
			rawInput.OnHighlightFloatingUIPressed += this.KeyboardHighlightFloatingUIPressed;
			rawInput.OnHighlightFloatingUIReleased += this.KeyboardHighlightFloatingUIReleased;
			rawInput.OnOpenUnitActionWheelPressed += this.KeyboardOpenUnitActionWheelPressed;
			rawInput.OnOpenUnitActionWheelReleased += this.KeyboardOpenUnitActionWheelReleased;
            rawInput.OnGamepadConfirmPressed += this.GamepadConfirmButtonPressed;
            rawInput.OnGamepadCancelPressed += this.GamepadCancelButtonPressed;
            rawInput.OnGamepadComparePressed += this.GamepadCompareButtonPressed;
            rawInput.OnGamepadInfoPressed += this.GamepadInfoButtonPressed;
            rawInput.OnGamepadStartPressed += this.GamepadStartButtonPressed;
            rawInput.OnGamepadBackPressed += this.GamepadBackButtonPressed;
            rawInput.OnGamepadCycleNext += this.GamepadCycleNext;
            rawInput.OnGamepadCyclePrev += this.GamepadCyclePrev;
            rawInput.OnGamepadPrimaryNav += this.GamepadPrimaryNav;
            rawInput.OnGamepadSecondaryNav += this.GamepadSecondaryNav;
            rawInput.OnGamepadTertiaryNav += this.GamepadTertiaryNav;
            // The context menu events go to the Gamepad-named handlers, whatever device the
            // controller raises them for.
            rawInput.OnPrimaryContextMenuPressed += this.GamepadPrimaryContextMenuPressed;
            rawInput.OnPrimaryContextMenuReleased += this.GamepadPrimaryContextMenuReleased;
            rawInput.OnSecondaryContextMenuPressed += this.GamepadSecondaryContextMenuPressed;
            rawInput.OnSecondaryContextMenuReleased += this.GamepadSecondaryContextMenuReleased;
            rawInput.OnGamepadZoomToggle += this.GamepadZoomToggle;
        }

        /// <summary>
        /// Undoes Start one subscription at a time. Any event added to Start has to be removed here
        /// as well, or the mode keeps receiving it after it ends and the controller keeps a
        /// reference to it.
        /// </summary>
        public virtual void End()
        {
            rawInput.OnMouseMoved -= this.MouseMoved;
            rawInput.OnMouseScroll -= this.MouseScroll;
            rawInput.OnMousePrimaryDouble -= this.MousePrimaryDouble;
            rawInput.OnMousePrimaryPressed -= this.MousePrimaryPressed;
            rawInput.OnMousePrimaryReleased -= this.MousePrimaryReleased;
            rawInput.OnMouseSecondaryPressed -= this.MouseSecondaryPressed;
            rawInput.OnMouseSecondaryReleased -= this.MouseSecondaryReleased;
            rawInput.OnMouseSecondaryDouble -= this.MouseSecondaryDouble;
            rawInput.OnMouseTertiaryPressed -= this.MouseTertiaryPressed;
            rawInput.OnMouseTertiaryReleased -= this.MouseTertiaryReleased;
            rawInput.OnMouseTertiaryDouble -= this.MouseTertiaryDouble;
            rawInput.OnKeyboardCycleNext -= this.KeyboardPrimaryCycleNext;
            rawInput.OnKeyboardCyclePrev -= this.KeyboardPrimaryCyclePrev;
            rawInput.OnKeyboardEscape -= this.KeyboardEscape;
			rawInput.OnHighlightFloatingUIPressed -= this.KeyboardHighlightFloatingUIPressed;
			rawInput.OnHighlightFloatingUIReleased -= this.KeyboardHighlightFloatingUIReleased;
			rawInput.OnOpenUnitActionWheelPressed -= this.KeyboardOpenUnitActionWheelPressed;
			rawInput.OnOpenUnitActionWheelReleased -= this.KeyboardOpenUnitActionWheelReleased;
            rawInput.OnGamepadConfirmPressed -= this.GamepadConfirmButtonPressed;
            rawInput.OnGamepadCancelPressed -= this.GamepadCancelButtonPressed;
            rawInput.OnGamepadComparePressed -= this.GamepadCompareButtonPressed;
            rawInput.OnGamepadInfoPressed -= this.GamepadInfoButtonPressed;
            rawInput.OnGamepadStartPressed -= this.GamepadStartButtonPressed;
            rawInput.OnGamepadBackPressed -= this.GamepadBackButtonPressed;
            rawInput.OnGamepadCycleNext -= this.GamepadCycleNext;
            rawInput.OnGamepadCyclePrev -= this.GamepadCyclePrev;
            rawInput.OnGamepadPrimaryNav -= this.GamepadPrimaryNav;
            rawInput.OnGamepadSecondaryNav -= this.GamepadSecondaryNav;
            rawInput.OnGamepadTertiaryNav -= this.GamepadTertiaryNav;
            rawInput.OnPrimaryContextMenuPressed -= this.GamepadPrimaryContextMenuPressed;
            rawInput.OnPrimaryContextMenuReleased -= this.GamepadPrimaryContextMenuReleased;
            rawInput.OnSecondaryContextMenuPressed -= this.GamepadSecondaryContextMenuPressed;
            rawInput.OnSecondaryContextMenuReleased -= this.GamepadSecondaryContextMenuReleased;
            rawInput.OnGamepadZoomToggle -= this.GamepadZoomToggle;
        }

        /// <summary>
        /// Empty by default and not tied to any raw event, so whoever owns the mode has to call it
        /// for per-frame work in a subclass to happen.
        /// </summary>
        public virtual void Update() { }

        /// <summary>
        /// Device-change hooks, empty here. Only the Pressed handlers of the three mouse buttons
        /// call OnAnyMouseInput, so movement, scrolling, releases and double clicks do not count as
        /// mouse input.
        /// </summary>
        protected virtual void OnAnyMouseInput() { }
        protected virtual void OnAnyGamepadInput() { }

		public virtual void MouseMoved(Vector3 mousePosition) { }
		public virtual void MousePrimaryPressed() { this.OnAnyMouseInput(); }
		public virtual void MousePrimaryReleased() { }
		public virtual void MousePrimaryDouble() { }
		public virtual void MouseSecondaryPressed() { this.OnAnyMouseInput(); }
		public virtual void MouseSecondaryReleased() { }
		public virtual void MouseSecondaryDouble() { }
		public virtual void MouseTertiaryPressed() { this.OnAnyMouseInput(); }
		public virtual void MouseTertiaryReleased() { }
		public virtual void MouseTertiaryDouble() { }
		public virtual void MouseScroll(float mouseWheelAxis) { }

		public virtual void KeyboardPrimaryCycleNext() { }
		public virtual void KeyboardPrimaryCyclePrev() { }
		public virtual void KeyboardEscape() { }
		public virtual void KeyboardHighlightFloatingUIPressed() { }
		public virtual void KeyboardHighlightFloatingUIReleased() { }
		public virtual void KeyboardOpenUnitActionWheelPressed() { }
		public virtual void KeyboardOpenUnitActionWheelReleased() { }

		/// <summary>
		/// The eight button handlers from here through GamepadCyclePrev call OnAnyGamepadInput. The
		/// axis navigation, context menu and zoom handlers below do not, so stick movement alone
		/// never reaches that hook unless a subclass adds the call.
		/// </summary>
		public virtual void GamepadConfirmButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadCancelButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadInfoButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadCompareButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadStartButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadBackButtonPressed(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadCycleNext(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadCyclePrev(int playerIndex) { this.OnAnyGamepadInput(); }
        public virtual void GamepadPrimaryNav(int playerIndex, Vector2 axisInput) { }
        public virtual void GamepadSecondaryNav(int playerIndex, Vector2 axisInput) { }
        public virtual void GamepadTertiaryNav(int playerIndex, Vector2 axisInput) { }
        public virtual void GamepadPrimaryContextMenuPressed(int playerIndex) { }
        public virtual void GamepadPrimaryContextMenuReleased(int playerIndex) { }
        public virtual void GamepadSecondaryContextMenuPressed(int playerIndex) { }
        public virtual void GamepadSecondaryContextMenuReleased(int playerIndex) { }
        public virtual void GamepadZoomToggle(int playerIndex) { }

        /// <summary>
        /// Allows a mode to be used directly as a condition: if (mode) is true for any non-null
        /// reference and false for null.
        /// </summary>
        public static implicit operator bool(InputMode instance)
		{
			return (instance != null);
		}
	}
}
