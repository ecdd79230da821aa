/*
 * Plays the game scene through the Device's named actions, axes and pointer, and checks what the
 * input controllers and the game states make of them. Each test loads a fresh scene with the human
 * flag set, waits for a game state with Scene.RunUntil, then feeds actions and advances frames
 * with Engine.Step or the Tap helper. The square helpers project a square's WorldPos through
 * Camera.main, so a pointer step lands on whatever square the camera shows at that moment.
 * StartActivationPhase chains the formation and dice steps, so the later tests begin on the
 * human's first activation turn under mouse control.
 */
using System.Linq;
using Host;
using SolroRel;
using SolroRel.CameraSystem;
using SolroRel.ConsumableActions;
using SolroRel.GameStates;
using SolroRel.InputLayer.RawInput;
using SolroRel.TurnOrderSystem;
using SolroRel.UI.Menus;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A person's play through the stand-in device, player 0 human: the device's actions go through the
	/// RawInputController and the InputController to the game states.
	/// </summary>
	public class InputTests
	{
		/// <summary>
		/// Pointer hover and gamepad cursor both drive the same Mouse Indicator object, and a press
		/// on the other device hands control over.
		/// </summary>
		[Fact]
		public void ThePointerAndTheGamepadCursorHoverSquaresAndAButtonOfTheOtherDeviceSwitchesControl()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 1f));
			GameObject indicator = Find("Mouse Indicator");
			int moves = 0;
			// Counts OnMouseMoved calls, so the check below shows that one PointAt, a single move
			// in a single frame, raises the event exactly once.
			MouseMoved counted = position => moves++;
			InputController.OnMouseMoved += counted;

			PointAt(3, 1);
			// Unsubscribed before the assertion, so a failed check does not leave this test's
			// counter on the static event.
			InputController.OnMouseMoved -= counted;
			Assert.Equal(1, moves);
			Assert.True(indicator.activeSelf);
			// The indicator snaps exactly to the hovered square's WorldPos, with no offset or
			// easing.
			Assert.Equal(Square(3, 1).WorldPos, indicator.transform.position);

			// The first gamepad press only switches to gamepad control; the stick then moves the cursor.
			Tap("GamepadCancel");
			Assert.True(InputController.GamepadCursorMode);
			Device.SetAxis("PrimaryNavX", 1f);
			// From (3,1), a held right stick reaches the next square (4,1) within 0.2 seconds.
			Assert.True(Scene.RunUntil(() => indicator.transform.position == Square(4, 1).WorldPos, 0.2f));
			Device.SetAxis("PrimaryNavX", -1f);
			// Held left, the cursor walks back across the row to column 0 within ten seconds.
			Assert.True(Scene.RunUntil(() => indicator.transform.position == Square(0, 1).WorldPos, 10f));
			// RunUntil returns false when its condition never becomes true, so for a whole second
			// the cursor stays visible on (0,1) with the stick still held: it stops at the edge
			// instead of wrapping or leaving the board.
			Assert.False(Scene.RunUntil(() => !indicator.activeSelf || indicator.transform.position != Square(0, 1).WorldPos, 1f));
			Device.SetAxis("PrimaryNavX", 0f);

			// A mouse button press hands control back to the mouse.
			Tap("MouseTertiary");
			Assert.False(InputController.GamepadCursorMode);
			Device.PointAt(Find("Help Button"));
			// IsPointerOverUI follows what the device points at, and PointAt(null) clears it.
			Assert.True(InputController.IsPointerOverUI);
			Device.PointAt(null);
			Assert.False(InputController.IsPointerOverUI);
		}

		[Fact]
		public void TheCameraIsDraggedTurnedAndZoomedByMouseAndGamepad()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 3f));
			Transform pivot = SimpleCameraControls.Instance.cameraPivot;
			Camera camera = Camera.main;

			// The camera takes hold of the pointer on the frame after the press.
			Device.MousePosition = new Vector3(900f, 500f, 0f);
			Device.Press("MouseTertiary");
			// Two steps: the press frame, then the frame on which the camera takes hold of the
			// pointer.
			Engine.Step();
			Engine.Step();
			Vector3 start = pivot.position;
			// Moves the pointer by -100, -100 pixels while the middle button is held.
			Device.MousePosition = new Vector3(800f, 400f, 0f);
			Engine.Step();
			Device.Release("MouseTertiary");
			Engine.Step();
			// For that move the pivot shifts by +1 on x and +1 on z, checked to three decimals, so
			// the board follows the pointer's drag.
			Assert.Equal(start.x + 1f, pivot.position.x, 3);
			Assert.Equal(start.z + 1f, pivot.position.z, 3);

			float yaw = pivot.localEulerAngles.y;
			Device.Press("MouseSecondary");
			Engine.Step();
			Engine.Step();
			// While the right button is held, the pointer moves 50 pixels to the right.
			Device.MousePosition = new Vector3(850f, 400f, 0f);
			Engine.Step();
			Device.Release("MouseSecondary");
			Engine.Step();
			// Those 50 pixels turn the pivot's yaw by +10 degrees.
			Assert.Equal(yaw + 10f, pivot.localEulerAngles.y, 2);

			// The baseline is read after one scroll, so the next check measures one further step:
			// a scroll of +1 narrows the field of view by 2.5.
			Scroll(1f);
			float zoom = camera.fieldOfView;
			Scroll(1f);
			Assert.Equal(zoom - 2.5f, camera.fieldOfView, 3);
			Device.PointAt(Find("Help Button"));
			// A scroll while the pointer is over UI is ignored, so the field of view stays at zoom
			// - 2.5.
			Scroll(1f);
			Device.PointAt(null);
			Assert.Equal(zoom - 2.5f, camera.fieldOfView, 3);

			// The first gamepad press only switches to gamepad control. The zoom toggle then eases
			// the field of view to 35 within half a second.
			Tap("GamepadCancel");
			Tap("GamepadZoomToggle");
			Assert.True(Scene.RunUntil(() => Mathf.Abs(camera.fieldOfView - 35f) < 1e-3f, 0.5f));

			start = pivot.position;
			Device.SetAxis("SecondaryNavX", -1f);
			// The right stick's x axis pans the pivot, here by more than one unit to -x within 0.2
			// seconds.
			Assert.True(Scene.RunUntil(() => pivot.position.x < start.x - 1f, 0.2f));
			Device.SetAxis("SecondaryNavX", 0f);

			yaw = pivot.localEulerAngles.y;
			Device.SetAxis("TertiaryNavX", -1f);
			// A held -1 on the third stick turns the yaw to 35 degrees past its start, within half
			// a degree, in a quarter of a second.
			Assert.True(Scene.RunUntil(() => Mathf.Abs(pivot.localEulerAngles.y - yaw - 35f) < 0.5f, 0.25f));
			Device.SetAxis("TertiaryNavX", 0f);
		}

		[Fact]
		public void APersonFormsUpTheHeroesOnTheTokenSquaresAndConfirmsWithStart()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 1f));
			UnitScript knight = Hero("Knight"), cleric = Hero("Cleric");

			// (2,3) does not take the knight, and the drop leaves him on (2,1).
			Drag(2, 1, 2, 3);
			Assert.Equal(new GridPoint(2, 1), knight.GridPoint);
			// A valid drop moves both the unit and the squares' occupancy: the new square holds
			// the knight and the old one is emptied.
			Drag(2, 1, 5, 1);
			Assert.Equal(new GridPoint(5, 1), knight.GridPoint);
			Assert.Same(knight, Square(5, 1).OccupyingObject);
			Assert.Null(Square(2, 1).OccupyingObject);
			// Dropping the cleric from (3,1) onto the knight's square swaps them, so the knight
			// ends up on the cleric's old square.
			Drag(3, 1, 5, 1);
			Assert.Equal(new GridPoint(5, 1), cleric.GridPoint);
			Assert.Equal(new GridPoint(3, 1), knight.GridPoint);
			Assert.Equal(GameStateID.HeroFormationSetup, GameController.CurrentGameStateID);

			// The first press switches to gamepad control, the second confirms.
			Tap("GamepadStart");
			Tap("GamepadStart");
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase, 30f));
			// The formation set by dragging carries over into the setup phase.
			Assert.Equal(new GridPoint(5, 1), cleric.GridPoint);
		}

		[Fact]
		public void APersonAssignsDiceByGamepadConfirmAndByReleasingTheDieOverAHero()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 1f));
			Tap("GamepadStart");
			Tap("GamepadStart");
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase, 30f));

			// The first gamepad press switches control, and the next CycleNext then Confirm gives
			// the Knight a die. Player 0 holds the turn again afterwards.
			Tap("GamepadCycleNext");
			Tap("GamepadConfirm");
			Assert.NotEqual(ActionDiceFace.None, Hero("Knight").AssignedDice);
			Assert.Equal(0, TurnOrder.CurrentPlayerIndex);

			// Back to mouse control; a die released over an enemy stays with the person.
			Tap("MouseTertiary");
			// Counts dice already given, so the drag below can be shown to give none.
			int given = UnitController.GetUnits().Count(unit => unit.AssignedDice != ActionDiceFace.None);
			// The drag starts on the Knight's square at (2,1) and is released on (2,6), where no
			// hero stands.
			Drag(2, 1, 2, 6);
			Assert.Equal(given, UnitController.GetUnits().Count(unit => unit.AssignedDice != ActionDiceFace.None));
			// Released over the Cleric on (3,1), the drag gives the die to the hero under the
			// release, and not to the Mage.
			Drag(2, 1, 3, 1);
			Assert.NotEqual(ActionDiceFace.None, Hero("Cleric").AssignedDice);
			Assert.Equal(ActionDiceFace.None, Hero("Mage").AssignedDice);
			// The phase stays in setup while a hero is still without a die.
			Assert.Equal(GameStateID.SetupPhase, GameController.CurrentGameStateID);
		}

		[Fact]
		public void APersonActivatesAHeroMovesItWithinRangeAimsAnAbilityAndConfirmsIt()
		{
			StartActivationPhase();
			UnitScript mage = Hero("Mage");

			// The Mage stands on (4,1) after the default formation. Clicking it makes it the
			// active unit.
			PointAt(4, 1);
			Tap("MousePrimary");
			Assert.Same(mage, ActivationController.Instance.ActiveUnit);
			// (4,7) is out of the Mage's move range, so the click neither moves it nor asks for
			// confirmation.
			PointAt(4, 7);
			Tap("MousePrimary");
			Assert.False(mage.MovedThisTurn);
			// A square in range opens ActionConfirmationUI, and nothing moves until Confirm is
			// clicked.
			PointAt(4, 3);
			Tap("MousePrimary");
			Assert.IsType<ActionConfirmationUI>(GameSceneMenuController.ActiveMenu);
			Assert.False(mage.MovedThisTurn);
			Device.Click(Find("Confirm Button"));
			// The graphics arrive first. The grid point and the square's occupant are then checked
			// on the destination.
			Assert.True(Scene.RunUntil(() => mage.GraphicsPos == Square(4, 3).WorldPos, 1f));
			Assert.Equal(new GridPoint(4, 3), mage.GridPoint);
			Assert.Same(mage, Square(4, 3).OccupyingObject);

			// Opening the action wheel routes input to the Menu category.
			Tap("OpenUnitActionWheel");
			Assert.Equal(InputCategory.Menu, InputController.CurrentInputCategory);
			// Choosing Firebolt closes the wheel and starts aiming. PointAt(null) takes the
			// pointer off the UI so battle input applies again.
			Device.Click(Find("Firebolt"));
			Device.PointAt(null);
			Assert.Equal(InputCategory.Battle, InputController.CurrentInputCategory);
			Assert.True(ActionController.ActiveUnitIsAiming);
			// A click on (3,1), where the Cleric stands, performs nothing.
			PointAt(3, 1);
			Tap("MousePrimary");
			Assert.False(mage.PerformedActionThisTurn);
			// A valid target opens a confirmation. Cancel keeps the Mage aiming, with its action
			// unspent.
			PointAt(5, 6);
			Tap("MousePrimary");
			Device.Click(Find("Cancel Button"));
			Engine.Step();
			Assert.True(ActionController.ActiveUnitIsAiming);
			Assert.False(mage.PerformedActionThisTurn);
			// The pointer is still on (5,6), so one more click reopens the confirmation and
			// Confirm performs the ability.
			Tap("MousePrimary");
			Device.Click(Find("Confirm Button"));
			Assert.True(mage.PerformedActionThisTurn);

			// With move and action both spent, the turn passes to the AI. The Firebolt has left a
			// tile effect on (5,6), and the indicator is hidden during the AI's turn.
			Assert.True(Scene.RunUntil(() => TurnOrder.IsAITurn, 10f));
			Assert.NotNull(Square(5, 6).CurrentTileEffect);
			Assert.False(mage.HasActionsLeft);
			Assert.False(Find("Mouse Indicator").activeSelf);
		}

		[Fact]
		public void CyclingSelectsTheHeroesAndSkippingBothStepsEndsTheActivation()
		{
			StartActivationPhase();

			// CycleNext goes from the Knight to the Cleric, and CyclePrev comes back to the
			// Knight.
			Tap("CycleNext");
			Assert.Same(Hero("Cleric"), ActivationController.Instance.ActiveUnit);
			Tap("CyclePrev");
			UnitScript knight = Hero("Knight");
			Assert.Same(knight, ActivationController.Instance.ActiveUnit);

			PointAt(knight.GridPoint.x, knight.GridPoint.y);
			// A double click on the active hero's own square skips its move: MovedThisTurn becomes
			// true while it stays put.
			DoubleClick();
			Assert.True(knight.MovedThisTurn);
			Assert.False(knight.PerformedActionThisTurn);
			// A second double click skips the action and ends the activation. The turn goes to the
			// AI, with the Knight still on (2,1).
			DoubleClick();
			Assert.True(Scene.RunUntil(() => TurnOrder.IsAITurn, 10f));
			Assert.False(knight.HasActionsLeft);
			Assert.Equal(new GridPoint(2, 1), knight.GridPoint);
		}

		[Fact]
		public void InputGoesToTheOpenMenuBeforeTheGameState()
		{
			StartActivationPhase();
			UnitScript mage = Hero("Mage");
			PointAt(4, 1);
			Tap("MousePrimary");

			// The open wheel keeps the release and the right click from the game state; the click closes it.
			Tap("OpenUnitActionWheel");
			PointAt(4, 3);
			Tap("MousePrimary");
			Tap("MouseSecondary");
			// The wheel swallowed both clicks, so the Mage neither moved nor was let go, and the
			// click closed the wheel back to Battle input.
			Assert.Equal(new GridPoint(4, 1), mage.GridPoint);
			Assert.Same(mage, ActivationController.Instance.ActiveUnit);
			Assert.Equal(InputCategory.Battle, InputController.CurrentInputCategory);

			// A right click that puts an item back keeps the hero and its move confirmation; one on the board
			// lets the hero go and closes its confirmation.
			PointAt(4, 1);
			// Reselects the Mage and opens the move confirmation for (4,3).
			Tap("MousePrimary");
			PointAt(4, 3);
			Tap("MousePrimary");
			// Opens the backpack and takes the potion into hand.
			Device.Click(BackpackMenu.Instance.gameObject);
			Device.Click(Find("Healing Potion"));
			// This right click only puts the potion back, so the Mage stays active.
			Tap("MouseSecondary");
			Assert.Same(mage, ActivationController.Instance.ActiveUnit);
			Tap("MouseSecondary");
			Assert.Null(ActivationController.Instance.ActiveUnit);
			// After the board right click, clicking the backpack leaves no active menu at all.
			Device.Click(BackpackMenu.Instance.gameObject);
			Assert.Null(GameSceneMenuController.ActiveMenu);
		}

		/// <summary>
		/// Confirms the formation and gives each hero a die by gamepad, then waits for the heroes' first
		/// turn and goes back to mouse control.
		/// </summary>
		private static void StartActivationPhase()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 1f));
			Tap("GamepadStart");
			Tap("GamepadStart");
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase, 30f));
			// One CycleNext and Confirm per hero, three in all. The first CycleNext follows the
			// Start presses, so it already acts under gamepad control.
			for (int i = 0; i < 3; i++)
			{
				Tap("GamepadCycleNext");
				Tap("GamepadConfirm");
			}
			// Waits until the AI has answered and the human holds the first activation turn.
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.PrimaryActionPhase && TurnOrder.IsHumanTurn, 30f));
			// Returns control to the mouse for the test that follows.
			Tap("MouseTertiary");
		}

		private static ISquareScript Square(int x, int y)
		{
			return DungeonController.GetSquareScript(x, y);
		}

		private static UnitScript Hero(string name)
		{
			// First throws if no unit has the name, failing the test at once.
			return UnitController.GetUnits().First(unit => unit.Name == name);
		}

		private static GameObject Find(string name)
		{
			// Takes the first scene object with the name.
			return Engine.SceneObjects().First(go => go.name == name);
		}

		private static void PointAt(int x, int y)
		{
			// Projects the square's world position to the screen, then steps once so the game
			// reads the new pointer position.
			Device.MousePosition = Camera.main.WorldToScreenPoint(Square(x, y).WorldPos);
			Engine.Step();
		}

		/// <summary>Presses the action for one frame and lets the game run on a little.</summary>
		private static void Tap(string action)
		{
			// The condition is never true, so RunUntil always runs the full 0.1 seconds, and its
			// false result is ignored.
			Device.Tap(action);
			Scene.RunUntil(() => false, 0.1f);
		}

		private static void DoubleClick()
		{
			// The second tap comes a couple of frames after the first, close enough together to
			// count as a double click.
			Device.Tap("MousePrimary");
			Engine.Step();
			Engine.Step();
			Tap("MousePrimary");
		}

		private static void Scroll(float axis)
		{
			Device.SetAxis("MouseScroll", axis);
			Engine.Step();
			// The scroll lasts exactly one frame, then is cleared so the zoom does not keep
			// stepping.
			Device.SetAxis("MouseScroll", 0f);
		}

		private static void Drag(int fromX, int fromY, int toX, int toY)
		{
			PointAt(fromX, fromY);
			// Press on the start square, step, then move and release on the target square, a frame
			// apart.
			Device.Press("MousePrimary");
			Engine.Step();
			PointAt(toX, toY);
			Device.Release("MousePrimary");
			Engine.Step();
		}

		[Fact]
		public void APersonConfirmsTheFormationWithTheScenesButton()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 1f));
			GameObject confirm = Find("Confirm Formation Button");

			// Clicking the scene's button confirms the formation, and the pointer is then taken
			// off the UI.
			Device.Click(confirm);
			Device.PointAt(null);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase, 30f));
			// The button hides once the game leaves formation setup.
			Assert.False(confirm.activeSelf);
		}

		[Fact]
		public void ByGamepadTheHeldContextButtonShowsTheWheelWhoseActionTheStickPointsAtAndConfirmChooses()
		{
			StartActivationPhase();
			// Selects the Cleric. The wheel is opened and closed with Escape, which returns input
			// to Battle.
			Tap("CycleNext");
			Tap("OpenUnitActionWheel");
			Tap("Escape");
			Assert.Equal(InputCategory.Battle, InputController.CurrentInputCategory);

			// Move at the top, the abilities clockwise, End Turn on the left.
			Tap("GamepadCycleNext");
			Tap("GamepadCycleNext");
			UnitScript hero = ActivationController.Instance.ActiveUnit;
			// While the context button is held the wheel is open. Releasing it with the stick
			// centred chooses nothing and keeps the hero active.
			Device.Press("PrimaryContextMenu");
			Engine.Step();
			Assert.Equal(InputCategory.Menu, InputController.CurrentInputCategory);
			Device.Release("PrimaryContextMenu");
			Engine.Step();
			Assert.Equal(InputCategory.Battle, InputController.CurrentInputCategory);
			Assert.Same(hero, ActivationController.Instance.ActiveUnit);

			// Stick right points at an ability, so confirming starts aiming.
			WheelAction("PrimaryNavX", 1f);
			Assert.True(ActionController.ActiveUnitIsAiming);
			// Stick up points at Move, which replaces the aiming.
			WheelAction("PrimaryNavY", 1f);
			Assert.False(ActionController.ActiveUnitIsAiming);

			GridPoint start = hero.GridPoint;
			// Holding the stick up for a third of a second moves the cursor two squares up. The
			// first Confirm picks the square and the second confirms the move.
			Device.SetAxis("PrimaryNavY", 1f);
			Scene.RunUntil(() => false, 0.33f);
			Device.SetAxis("PrimaryNavY", 0f);
			Tap("GamepadConfirm");
			Tap("GamepadConfirm");
			Scene.RunUntil(() => false, 1f);
			Assert.Equal(new GridPoint(start.x, start.y + 2), hero.GridPoint);

			Device.Press("PrimaryContextMenu");
			Engine.Step();
			// After the move, the wheel's Move button is no longer interactable.
			Assert.False(Find("Move").GetComponent<UnityEngine.UI.Button>().interactable);
			Device.Release("PrimaryContextMenu");
			Engine.Step();
			// Stick left is End Turn, which uses up the hero's remaining actions.
			WheelAction("PrimaryNavX", -1f);
			Assert.False(hero.HasActionsLeft);
		}

		[Fact]
		public void ByGamepadTheStickStepsAlongTheBackpackAndConfirmTakesAnItemThenGivesIt()
		{
			StartActivationPhase();
			Tap("GamepadCycleNext");
			Tap("GamepadCycleNext");
			// The backpack's second item. The stick's single step right below selects it.
			RuntimeConsumableData item = BackpackMenu.Consumables[1];

			Device.Press("SecondaryContextMenu");
			// The stick is right for one frame while the backpack button is held.
			Device.SetAxis("PrimaryNavX", 1f);
			Engine.Step();
			Device.SetAxis("PrimaryNavX", 0f);
			Tap("GamepadConfirm");
			// The first Confirm takes the item into hand without spending it, so Quantity is still
			// 1.
			Assert.True(ConsumableActionController.Active);
			Assert.Equal(1, item.Quantity);
			// The second Confirm gives it to the selected hero. After the release the item runs
			// out, the action ends and the backpack closes.
			Tap("GamepadConfirm");
			Device.Release("SecondaryContextMenu");
			Assert.True(Scene.RunUntil(() => item.Quantity == 0 && !ConsumableActionController.Active, 1f));
			Assert.False(BackpackMenu.IsOpen);
		}

		[Fact]
		public void AClickAfterGamepadPlayActsWhereTheMouseIsAndThePointerHoversTheUnitUnderIt()
		{
			StartActivationPhase();
			UnitScript mage = Hero("Mage");
			PointAt(4, 1);
			// Pointing at the Mage's square sets its MouseOver, and moving off clears it.
			Assert.True(mage.MouseOver);
			Tap("MousePrimary");
			PointAt(3, 2);
			Assert.False(mage.MouseOver);

			// Switches to gamepad control and moves the gamepad cursor one way with the stick.
			Tap("GamepadCancel");
			Device.SetAxis("PrimaryNavX", 1f);
			Scene.RunUntil(() => false, 0.33f);
			Device.SetAxis("PrimaryNavX", 0f);
			// The mouse click acts where the mouse is, on (3,2), not where the gamepad cursor
			// went, so the Mage moves there.
			Tap("MousePrimary");
			Device.Click(Find("Confirm Button"));
			Assert.True(Scene.RunUntil(() => mage.GridPoint == new GridPoint(3, 2), 1f));
		}

		[Fact]
		public void TheCameraStartsWithinItsZoomRange()
		{
			Scene.Load(true);
			Scene.RunUntil(() => false, 1f);
			// The camera starts at a field of view of 25. A scroll of -1 widens it by 2.5, to
			// 27.5.
			Assert.Equal(25f, Camera.main.fieldOfView, 3);
			Scroll(-1f);
			Assert.Equal(27.5f, Camera.main.fieldOfView, 3);
		}

		/// <summary>Holds the context button, points the stick and confirms the wheel's action.</summary>
		private static void WheelAction(string axis, float value)
		{
			Device.Press("PrimaryContextMenu");
			// The stick points for exactly one frame while the context button is held, then
			// centres before Confirm.
			Device.SetAxis(axis, value);
			Engine.Step();
			Device.SetAxis(axis, 0f);
			Tap("GamepadConfirm");
			Device.Release("PrimaryContextMenu");
			Engine.Step();
		}
	}
}
