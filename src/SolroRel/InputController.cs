namespace SolroRel
{
	using System;
	using SolroRel.CameraSystem;
	using SolroRel.ConsumableActions;
	using SolroRel.GameStates;
	using SolroRel.InputLayer;
	using SolroRel.InputLayer.RawInput;
	using SolroRel.Tutorials;
	using SolroRel.UI;
	using SolroRel.Units;
	using Underbite.Animation;
	using UnityEngine;
	using UnityEngine.EventSystems;

	/// <summary>
	/// Scene singleton that keeps the current input mode and hands each input on to whoever holds it:
	/// the open menu, the active tutorial (which passes it on only while it lets input cascade), the
	/// consumable action being used, the camera, and else the current game state.
	/// </summary>
	[RequireComponent(typeof(RawInputController))]
	public class InputController : MonoBehaviour
	{
		/// <summary>
		/// Gamepad cursor speed in squares per second at full stick tilt.
		/// </summary>
		const float CURSOR_SPEED = 6f;

		static InputController _instance;

		public int tileLayermask;

		[SerializeField]
		GameObject _mouseIndicator;

		InputMode _mouseAndKeyboardMode;
		InputMode _gamepadMode;
		InputMode _currentMode;
		ISquareScript _mouseOverSquare;
		GridPoint _mouseOverPoint;
		CombatObject _mouseOverUnit;
		/// <summary>
		/// The square the mouse was on when the gamepad took over, where it is again when it comes back.
		/// </summary>
		ISquareScript _mouseSquare;
		GridPoint _mousePoint;
		bool _showMouseIndicator = true;
		Vector3 _cursorPosition;
		bool _secondaryPressWentToConsumable;

		public static event MouseMoved OnMouseMoved;
		public static event MouseEnteredNewSquare OnMouseEnteredNewSquare;

		public static InputController Instance { get { return _instance; } }

		public static bool GamepadCursorMode
		{
			get { return _instance != null && _instance._currentMode == _instance._gamepadMode; }
		}

		public static bool IsPointerOverUI
		{
			get { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(); }
		}

		public static InputCategory CurrentInputCategory
		{
			get
			{
				var menu = GameSceneMenuController.ActiveMenu;
				return menu != null && (menu.AbsorbsInput || menu.ForcedDecision) ? InputCategory.Menu : InputCategory.Battle;
			}
		}

		void Awake()
		{
			useGUILayout = false;
			_instance = this;
			RawInputController rawInput = GetComponent<RawInputController>();
			_mouseAndKeyboardMode = new MouseAndKeyboardMode(this, rawInput);
			_gamepadMode = new GamepadMode(this, rawInput);
			_currentMode = _mouseAndKeyboardMode;
			_currentMode.Start();
		}

		void OnEnable()
		{
			GameController.OnGameStateChanged += GameStateChanged;
		}

		void OnDisable()
		{
			GameController.OnGameStateChanged -= GameStateChanged;
		}

		void Update()
		{
			_currentMode.Update();
		}

		/// <summary>
		/// A new state has not seen the square under the cursor yet.
		/// </summary>
		void GameStateChanged(GameStateID gameStateID)
		{
			if (_mouseOverSquare != null)
			{
				SendMouseOverSquare();
			}
		}

		#region Input modes

		public void AttemptToSwitchToGamepadMode()
		{
			if (_currentMode == _gamepadMode)
			{
				return;
			}
			_mouseSquare = _mouseOverSquare;
			_mousePoint = _mouseOverPoint;
			SwitchMode(_gamepadMode);
			if (_mouseOverSquare != null)
			{
				_cursorPosition = _mouseOverSquare.WorldPos;
			}
		}

		public void AttemptToSwitchToMouseAndKeyboardMode()
		{
			if (_currentMode != _mouseAndKeyboardMode)
			{
				SwitchMode(_mouseAndKeyboardMode);
				UpdateMouseOverSquare(_mouseSquare, _mousePoint);
				_currentMode.MouseMoved(Input.mousePosition);
			}
		}

		void SwitchMode(InputMode mode)
		{
			_currentMode.End();
			_currentMode = mode;
			_currentMode.Start();
		}

		#endregion

		#region Hovered square, cursor and mouse indicator

		public void UpdateMouseOverSquare(ISquareScript squareScript, GridPoint mousePoint)
		{
			if (squareScript == _mouseOverSquare && mousePoint == _mouseOverPoint)
			{
				return;
			}
			_mouseOverSquare = squareScript;
			_mouseOverPoint = mousePoint;
			UpdateMouseOverUnit(squareScript != null ? squareScript.OccupyingObject as CombatObject : null);
			UpdateMouseIndicator();
			if (OnMouseEnteredNewSquare != null)
			{
				OnMouseEnteredNewSquare(squareScript, mousePoint);
			}
			SendMouseOverSquare();
		}

		void UpdateMouseOverUnit(CombatObject unit)
		{
			if (unit == _mouseOverUnit)
			{
				return;
			}
			if (_mouseOverUnit)
			{
				_mouseOverUnit.SetMouseOver(false);
			}
			_mouseOverUnit = unit;
			if (unit)
			{
				unit.SetMouseOver(true);
			}
		}

		void SendMouseOverSquare()
		{
			ISquareScript squareScript = _mouseOverSquare;
			GridPoint mousePoint = _mouseOverPoint;
			if (PassMenuAndTutorial(menu => menu.UpdateMouseOverSquare(squareScript), tutorial => tutorial.UpdateMouseOverSquare(squareScript)))
			{
				Send(consumable => consumable.UpdateMouseOverSquare(squareScript), state => state.MouseOverSquareChanged(squareScript, mousePoint));
			}
		}

		/// <summary>
		/// Moves the gamepad cursor over the board, turned with the camera; it stops at the edge of the
		/// squares.
		/// </summary>
		public void UpdateCursorPos(Vector2 axisInput)
		{
			Vector2 move = SimpleCameraControls.GetRotatedVector(axisInput) * (CURSOR_SPEED * Time.deltaTime);
			Vector3 cursorPosition = _cursorPosition + new Vector3(move.x, 0f, move.y);
			GridPoint point = new GridPoint(Mathf.RoundToInt(cursorPosition.x), Mathf.RoundToInt(cursorPosition.z));
			ISquareScript squareScript = DungeonController.GetSquareScript(point);
			if (squareScript == null)
			{
				return;
			}
			_cursorPosition = cursorPosition;
			UpdateMouseOverSquare(squareScript, point);
		}

		/// <summary>
		/// A cursor already on the point hands its square on again, to whoever has just taken the input.
		/// </summary>
		public static void MoveCursorToPoint(GridPoint point)
		{
			if (_instance == null)
			{
				return;
			}
			_instance._cursorPosition = new Vector3(point.x, 0f, point.y);
			ISquareScript squareScript = DungeonController.GetSquareScript(point);
			if (squareScript == _instance._mouseOverSquare)
			{
				_instance.SendMouseOverSquare();
			}
			else
			{
				_instance.UpdateMouseOverSquare(squareScript, point);
			}
		}

		public static void ShowMouseIndicator()
		{
			if (_instance != null)
			{
				_instance._showMouseIndicator = true;
				_instance.UpdateMouseIndicator();
			}
		}

		public static void HideMouseIndicator()
		{
			if (_instance != null)
			{
				_instance._showMouseIndicator = false;
				_instance.UpdateMouseIndicator();
			}
		}

		/// <summary>
		/// An open menu or the active tutorial can hold the indicator where it is.
		/// </summary>
		void UpdateMouseIndicator()
		{
			if (_mouseIndicator == null)
			{
				return;
			}
			_mouseIndicator.SetActive(_showMouseIndicator && _mouseOverSquare != null);
			TutorialScript tutorial = ActiveTutorial;
			if (_mouseOverSquare != null && GameSceneMenuController.AllowsMouseIndicatorUpdate && (tutorial == null || tutorial.AllowsMouseIndicatorUpdate))
			{
				_mouseIndicator.transform.position = _mouseOverSquare.WorldPos;
			}
		}

		#endregion

		#region Mouse and keyboard

		public void MouseMoved(Vector3 mousePosition)
		{
			if (OnMouseMoved != null)
			{
				OnMouseMoved(mousePosition);
			}
			if (PassMenuAndTutorial(menu => menu.MouseMoved(mousePosition), null))
			{
				Send(consumable => consumable.MouseMoved(), state => state.MouseMoved());
			}
		}

		public void MousePrimaryPressed()
		{
			if (PassMenuAndTutorial(menu => menu.MousePrimaryPressed(), tutorial => tutorial.MousePrimaryPressed()))
			{
				Send(consumable => consumable.MousePrimaryPressed(), state => state.MousePrimaryPressed());
			}
		}

		public void MousePrimaryReleased(float holdTime)
		{
			if (PassMenuAndTutorial(menu => menu.MousePrimaryReleased(), tutorial => tutorial.MousePrimaryReleased()))
			{
				Send(consumable => consumable.MousePrimaryReleased(), state => state.MousePrimaryReleased(holdTime));
			}
		}

		public void MousePrimaryDouble()
		{
			SendToGameState(state => state.MousePrimaryDouble());
		}

		/// <summary>
		/// The secondary button also turns the camera while held.
		/// </summary>
		public void MouseSecondaryPressed()
		{
			_secondaryPressWentToConsumable = ConsumableActionController.Active;
			SendToCamera(camera => camera.MouseRotatePressed());
			if (PassMenuAndTutorial(menu => menu.MouseSecondaryPressed(), null))
			{
				Send(consumable => consumable.MouseSecondaryPressed(), state => state.MouseSecondaryPressed());
			}
		}

		/// <summary>
		/// The click that puts an item back is not also a cancel on the board.
		/// </summary>
		public void MouseSecondaryReleased(float holdTime)
		{
			if (SimpleCameraControls.CameraInput != null)
			{
				SimpleCameraControls.CameraInput.MouseRotateReleased();
			}
			if (PassMenuAndTutorial(menu => menu.MouseSecondaryReleased(holdTime), null) && !_secondaryPressWentToConsumable)
			{
				Send(consumable => consumable.MouseSecondaryReleased(), state => state.MouseSecondaryReleased(holdTime));
			}
		}

		public void MouseSecondaryDouble()
		{
			SendToGameState(state => state.MouseSecondaryDouble());
		}

		/// <summary>
		/// The tertiary button drags the camera while held.
		/// </summary>
		public void MouseTertiaryPressed()
		{
			SendToCamera(camera => camera.MouseDragPressed());
			SendToGameState(state => state.MouseTertiaryPressed());
		}

		public void MouseTertiaryReleased(float holdTime)
		{
			if (SimpleCameraControls.CameraInput != null)
			{
				SimpleCameraControls.CameraInput.MouseDragReleased();
			}
			SendToGameState(state => state.MouseTertiaryReleased(holdTime));
		}

		public void MouseTertiaryDouble()
		{
			SendToGameState(state => state.MouseTertiaryDouble());
		}

		/// <summary>
		/// Scrolling over the UI does not zoom the camera.
		/// </summary>
		public void MouseScroll(float mouseWheelAxis)
		{
			if (!IsPointerOverUI)
			{
				SendToCamera(camera => camera.MouseScroll(mouseWheelAxis));
			}
		}

		public void KeyboardPrimaryCycleNext()
		{
			SendToGameState(state => state.KeyboardPrimaryCycleNext());
		}

		public void KeyboardPrimaryCyclePrev()
		{
			SendToGameState(state => state.KeyboardPrimaryCyclePrev());
		}

		public void KeyboardEscape()
		{
			if (PassMenuAndTutorial(menu => menu.KeyboardEscape(), null))
			{
				Send(consumable => consumable.GamepadCancel(), state => state.KeyboardEscape());
			}
		}

		public void KeyboardOpenUnitActionWheelPressed()
		{
			SendToGameState(state => state.KeyboardOpenUnitActionWheelPressed());
		}

		public void KeyboardOpenUnitActionWheelReleased()
		{
			SendToGameState(state => state.KeyboardOpenUnitActionWheelReleased());
		}

		#endregion

		#region Gamepad

		/// <summary>
		/// The press that takes an item from the backpack is not also the item's first confirm.
		/// </summary>
		public void GamepadConfirm()
		{
			bool usingConsumable = ConsumableActionController.Active;
			if (PassMenuAndTutorial(menu => menu.GamepadConfirm(), null) && usingConsumable == ConsumableActionController.Active)
			{
				Send(consumable => consumable.GamepadConfirm(), state => state.GamepadConfirmButtonPressed());
			}
		}

		public void GamepadCancel()
		{
			if (PassMenuAndTutorial(menu => menu.GamepadCancel(), null))
			{
				Send(consumable => consumable.GamepadCancel(), state => state.GamepadCancelButtonPressed());
			}
		}

		/// <summary>
		/// The stick navigates an open menu, else the game state, which moves the cursor; tutorials and
		/// consumable actions do not hold it.
		/// </summary>
		public void GamepadPrimaryNav(Vector2 axisInput)
		{
			NavDir navDir = GetNavDir(axisInput);
			if (!GameSceneMenuController.SendInput(menu => menu.Navigation(navDir, axisInput)))
			{
				ToGameState(state => state.GamepadPrimaryNav(axisInput, navDir));
			}
		}

		/// <summary>
		/// The action wheel that holding the context button opens keeps all other input, not the button's release.
		/// </summary>
		public void GamepadPrimaryContextMenuReleased()
		{
			ToGameState(state => state.GamepadPrimaryContextMenuReleased());
		}

		/// <summary>
		/// 0 degrees is North, turning clockwise in 45 degree steps.
		/// </summary>
		static NavDir GetNavDir(Vector2 axisInput)
		{
			if (axisInput == Vector2.zero)
			{
				return NavDir.None;
			}
			float angle = Mathf.Atan2(axisInput.x, axisInput.y) * Mathf.Rad2Deg;
			return (NavDir)(Mathf.RoundToInt((angle + 360f) % 360f / 45f) % 8);
		}

		#endregion

		#region Routing

		TutorialScript ActiveTutorial
		{
			get { return TutorialController.Instance != null ? TutorialController.Instance.ActiveTutorial : null; }
		}

		/// <summary>
		/// False when the open menu or the active tutorial keeps the input after being handed it.
		/// </summary>
		bool PassMenuAndTutorial(Action<MenuScript> toMenu, Action<TutorialScript> toTutorial)
		{
			if (GameSceneMenuController.SendInput(toMenu ?? (menu => { })))
			{
				return false;
			}
			TutorialScript tutorial = ActiveTutorial;
			if (tutorial == null)
			{
				return true;
			}
			if (toTutorial != null)
			{
				toTutorial(tutorial);
			}
			return tutorial.AllowInputCascade;
		}

		/// <summary>
		/// A consumable action being used holds the game's input until it ends.
		/// </summary>
		void Send(Action<ConsumableActionController> toConsumable, Action<IGameStateInput> toGameState)
		{
			ConsumableActionController consumable = ConsumableActionController.Active ? FindObjectOfType<ConsumableActionController>() : null;
			if (consumable != null)
			{
				if (toConsumable != null)
				{
					toConsumable(consumable);
				}
			}
			else
			{
				ToGameState(toGameState);
			}
		}

		void ToGameState(Action<IGameStateInput> input)
		{
			if (GameController.Instance != null && GameController.Instance.CurrentGameStateInput != null)
			{
				input(GameController.Instance.CurrentGameStateInput);
			}
		}

		public void SendToGameState(Action<IGameStateInput> input)
		{
			if (PassMenuAndTutorial(null, null))
			{
				Send(null, input);
			}
		}

		public void SendToCamera(Action<ICameraInput> input)
		{
			if (SimpleCameraControls.CameraInput != null && !GameSceneMenuController.CameraControlsLocked)
			{
				input(SimpleCameraControls.CameraInput);
			}
		}

		#endregion

		void OnDestroy()
		{
			_currentMode.End();
			if (_instance == this)
			{
				_instance = null;
			}
		}
	}
}
