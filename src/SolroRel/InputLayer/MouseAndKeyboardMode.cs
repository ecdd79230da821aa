/*
 * Handles mouse and keyboard input by forwarding each raw event to an InputController, adding the
 * state that controller needs. It times how long each of the three mouse buttons is held. Update
 * adds frame time while a button is down, and the release handler passes the total on and resets
 * it, so Update has to run every frame between press and release for the time to be right. Mouse
 * movement is turned into a grid square by casting a ray onto the ground plane. Any gamepad button
 * press that reaches the base hook asks the controller to switch to gamepad mode.
 */
namespace SolroRel.InputLayer
{
    using SolroRel.GridSystem;
    using SolroRel.InputLayer.RawInput;
    using SolroRel.UI;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using Rewired;

    public class MouseAndKeyboardMode : InputMode
    {
        const int DEFAULT_PLAYER_INDEX = -1;

        protected InputController inputController;

        /// <summary>
        /// Hold state for the primary button. The flag is set on press and cleared on release, and
        /// the timer only grows while the flag is set and is zeroed after it is reported.
        /// </summary>
        private bool _primaryInputIsDown = false;
        private float _primaryInputHoldTime = 0f;

        private bool _secondaryInputIsDown = false;
        private float _secondaryInputHoldTime = 0f;

		private bool _tertiaryInputIsDown = false;
		private float _tertiaryInputHoldTime = 0f;

		/// <summary>
		/// Plane through the origin with an upward normal, that is world y = 0. Mouse rays are
		/// intersected with it to find the tile under the cursor.
		/// </summary>
		Plane _groundPlane = new Plane(Vector3.up, Vector3.zero);

		/// <summary>
		/// Last screen position handled. MouseMoved compares against it so that repeated events at
		/// the same position do no work.
		/// </summary>
		Vector3 _lastMousePos = new Vector3();

		public MouseAndKeyboardMode(InputController inputController, RawInputController rawInput)
            : base(InputModeID.MouseAndKeyboard, rawInput)
        {
            this.inputController = inputController;
        }

		public override void Update()
		{
			// For example, a button held across three frames of 0.02 s gives a timer of about 0.06
			// s when the release handler reads it.
			if (_primaryInputIsDown) _primaryInputHoldTime += Time.deltaTime;
			if (_secondaryInputIsDown) _secondaryInputHoldTime += Time.deltaTime;
			if (_tertiaryInputIsDown) _tertiaryInputHoldTime += Time.deltaTime;
		}

        /// <summary>
        /// Reached from the base gamepad button handlers; the controller decides whether the switch
        /// actually happens.
        /// </summary>
        protected override void OnAnyGamepadInput()
        {
            inputController.AttemptToSwitchToGamepadMode();
        }

		public override void MouseMoved(Vector3 mousePosition)
		{
			// The position is read from Input.mousePosition, and the comparison keeps unchanged
			// positions from reaching the controller.
			Vector3 mouseScreenPos = Input.mousePosition;
			if (mouseScreenPos != _lastMousePos)
			{
				_lastMousePos = mouseScreenPos;

				// If the ray misses the plane, for instance when it points above the horizon, this
				// default GridPoint is what gets looked up and sent on.
				GridPoint tilePos = new GridPoint();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				float cursorDistance;
				if (_groundPlane.Raycast(ray, out cursorDistance))
				{
					Vector3 mouseWorldPos = ray.GetPoint(cursorDistance);

					// World x and z are rounded to the nearest whole unit, so each tile spans half
					// a unit either side of its integer centre. For example, x = 3.4 and z = -1.6
					// give GridPoint(3, -2); Mathf.RoundToInt sends exact halves to the even
					// number, so 2.5 gives 2.
					tilePos = new GridPoint(Mathf.RoundToInt(mouseWorldPos.x), Mathf.RoundToInt(mouseWorldPos.z));

				}

				// The square and point are passed to the controller before the raw screen position
				// is.
				ISquareScript squareScript = DungeonController.GetSquareScript(tilePos);
				inputController.UpdateMouseOverSquare(squareScript, tilePos);

				inputController.MouseMoved(_lastMousePos);
			}
		}

		public override void MousePrimaryPressed()
        {
            _primaryInputIsDown = true;
            inputController.MousePrimaryPressed();
        }

        public override void MousePrimaryReleased()
        {
            _primaryInputIsDown = false;
            // The hold time is passed on before it is reset, letting the controller tell a click
            // from a hold. Reset comes after the call so the value is not lost.
            inputController.MousePrimaryReleased(_primaryInputHoldTime);

            _primaryInputHoldTime = 0f;
		}

        public override void MousePrimaryDouble()
		{
            inputController.MousePrimaryDouble();
		}

		public override void MouseSecondaryPressed()
		{
			_secondaryInputIsDown = true;
			inputController.MouseSecondaryPressed();
		}

		public override void MouseSecondaryReleased()
		{
			_secondaryInputIsDown = false;
			inputController.MouseSecondaryReleased(_secondaryInputHoldTime);

            _secondaryInputHoldTime = 0f;
		}

        public override void MouseSecondaryDouble()
        {
            inputController.MouseSecondaryDouble();
        }

        public override void MouseTertiaryPressed()
		{
			_tertiaryInputIsDown = true;
			inputController.MouseTertiaryPressed();
		}

		public override void MouseTertiaryReleased()
		{
			_tertiaryInputIsDown = false;
			inputController.MouseTertiaryReleased(_tertiaryInputHoldTime);

			_tertiaryInputHoldTime = 0f;
		}

        public override void MouseTertiaryDouble()
		{
            inputController.MouseTertiaryDouble();
		}

		public override void MouseScroll(float mouseWheelAxis)
		{
			inputController.MouseScroll(mouseWheelAxis);
		}

        public override void KeyboardPrimaryCycleNext()
        {
            inputController.KeyboardPrimaryCycleNext();
        }

        public override void KeyboardPrimaryCyclePrev()
        {
            inputController.KeyboardPrimaryCyclePrev();
        }

        public override void KeyboardEscape()
        {
            inputController.KeyboardEscape();
        }

		/// <summary>
		/// Acts only while the input category is Battle, and ignores the key otherwise. Press calls
		/// ForceHighlightAll with true, and the matching release below calls it with false.
		/// </summary>
		public override void KeyboardHighlightFloatingUIPressed()
		{
			if (InputController.CurrentInputCategory != InputCategory.Battle) return;
			FloatingUIController.ForceHighlightAll(true);
		}

		public override void KeyboardHighlightFloatingUIReleased()
		{
			if (InputController.CurrentInputCategory != InputCategory.Battle) return;
			FloatingUIController.ForceHighlightAll(false);
		}

		public override void KeyboardOpenUnitActionWheelPressed()
		{
			inputController.KeyboardOpenUnitActionWheelPressed();
		}

		public override void KeyboardOpenUnitActionWheelReleased()
		{
			inputController.KeyboardOpenUnitActionWheelReleased();
		}

		GameObject RaycastAndGetSquareLayerObject(Vector3 mousePos)
        {
            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 50, inputController.tileLayermask))
            {
                return hit.collider.gameObject;
            }

            return null;
        }

        ISquareScript RaycastAndGetSquareScript()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 50, inputController.tileLayermask))
            {
                return hit.collider.gameObject.GetComponent<SquareScript>();
            }

            return null;
        }
    }
}
