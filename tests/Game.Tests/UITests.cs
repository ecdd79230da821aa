/*
 * Tests that load the game scene, drive it through a simulated input device and step the engine
 * frame by frame to check the in-game UI: the backpack and its consumables, menus and popups,
 * tooltips, unit cards, floating unit UIs, the dice pool and the turn order bar. Each test starts
 * with LoadToFormation, and most then call PlayToHeroTurn to reach a human turn of the primary
 * action phase before acting. The input helpers pair every device change with Engine.Step or a
 * timed Scene.RunUntil, so the game sees each change on a frame of its own. The lookup helpers
 * search the live scene by object name, which ties the assertions to the names of the scene's
 * objects and sprites.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Adventures;
using SolroRel.CameraSystem;
using SolroRel.ConsumableActions;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.UI;
using SolroRel.UI.Menus;
using SolroRel.UI.UnitUI;
using SolroRel.UnitGroups;
using SolroRel.Units;
using TMPro;
using Underbite.Animation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class UITests
	{
		#region Backpack

		[Fact]
		public void BackpackHoldsOneStackPerItemAndItsItemsWorkOnlyOnAHeroTurn()
		{
			LoadToFormation();
			// The starting backpack holds exactly these three items, in this order, one of each;
			// later tests use index 0 for the potion and index 1 for the tonic.
			Assert.Equal(new[] { "Healing Potion", "Toughening Tonic", "Swiftness Draught" }, BackpackMenu.Consumables.Select(c => c.Name));
			Assert.All(BackpackMenu.Consumables, c => Assert.Equal(1, c.Quantity));

			// During formation setup the button still opens the menu and lists three entries, but
			// clicking an item starts no consumable action.
			Device.PointAt(BackpackMenu.Instance.gameObject);
			Assert.Contains("Only available during Unit Activation Phase!", TooltipText());
			Device.Click(BackpackMenu.Instance.gameObject);
			Assert.IsType<ConsumablesMenu>(GameSceneMenuController.ActiveMenu);
			Assert.Equal(3, Find("Items").transform.childCount);
			Device.Click(Find("Healing Potion"));
			Assert.False(ConsumableActionController.Active);

			// The open menu lets the formation and the dice go on, and its items wake on the hero turn.
			PlayToHeroTurn();
			Engine.Step();
			Device.Click(Find("Healing Potion"));
			Assert.True(ConsumableActionController.Active);
		}

		[Fact]
		public void AnItemUsedOnAHeroIsSpentAppliedOnceAndResumesTheActivation()
		{
			LoadToFormation();
			PlayToHeroTurn();
			// Index 0 of each allegiance list picks one hero and one Consul unit; which ones does
			// not matter here.
			UnitScript hero = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0];
			UnitScript enemy = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul)[0];
			// Clicking the hero's square makes it the active unit, which the item limit checked
			// below depends on.
			MouseOver(hero);
			Tap("MousePrimary");
			Assert.Same(hero, ActivationController.Instance.ActiveUnit);
			// The zone marker count and movement modification are recorded so the effect of the
			// draught can be measured against them.
			int zone = ZoneMarkers();
			int movement = hero.Status.MovementModification;

			Device.Click(BackpackMenu.Instance.gameObject);
			Device.Click(Find("Swiftness Draught"));
			// Clicking the enemy leaves the consumable action running, so an enemy is not a valid
			// target for the draught and nothing is spent.
			MouseOver(enemy);
			Tap("MousePrimary");
			Assert.True(ConsumableActionController.Active);
			MouseOver(hero);
			Tap("MousePrimary");
			// The drink sound playing within half a second is taken as the sign that the item was
			// applied.
			Assert.True(Scene.RunUntil(() => Engine.SceneObjects().Any(g => g.GetComponent<AudioSource>() && g.GetComponent<AudioSource>().clip.name == "drinkPotion" && g.GetComponent<AudioSource>().isPlaying), 0.5f));

			Assert.False(ConsumableActionController.Active);
			// The item stays in the backpack with a quantity of 0, but the adventure no longer
			// lists it as available.
			Assert.Equal(0, BackpackMenu.Consumables.Single(c => c.Name == "Swiftness Draught").Quantity);
			Assert.DoesNotContain(AdventureManager.Instance.GetAvailableConsumables(), c => c.Name == "Swiftness Draught");
			// The draught adds 2 to the movement modification, so a start of 0 becomes 2, and the
			// larger reach draws more zone markers on the board.
			Assert.Equal(movement + 2, hero.Status.MovementModification);
			Assert.True(ZoneMarkers() > zone);
			Assert.False(BackpackMenu.IsOpen);

			// One item per activation.
			Device.PointAt(BackpackMenu.Instance.gameObject);
			Assert.Contains("A unit already used a consumble this turn!", TooltipText());
			Device.Click(BackpackMenu.Instance.gameObject);
			Device.Click(Find("Toughening Tonic"));
			Assert.False(ConsumableActionController.Active);

			// Skipping the hero's move and action ends its activation, which lifts the limit.
			MouseOver(hero);
			Tap("MousePrimary");
			Tap("MousePrimary");
			Tap("MousePrimary");
			Tap("MousePrimary");
			// Ending the activation clears the per-activation flag that the tooltip above reports.
			Assert.False(BackpackMenu.Instance.UnitUsedAConsumableActionThisTurn);
			// Waits up to 30 seconds for the turn to pass to the AI while still in the primary
			// action phase.
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.PrimaryActionPhase && TurnOrder.IsAITurn, 30f));
			// Pointing at nothing first hides the tooltip already shown for the button, so
			// pointing again brings up one with the current text.
			Device.PointAt(null);
			Device.PointAt(BackpackMenu.Instance.gameObject);
			Assert.Contains("Only available during Hero Turn", TooltipText());
		}

		[Fact]
		public void AHeroCardIsAValidTargetAndCancellingReturnsToTheMenu()
		{
			LoadToFormation();
			PlayToHeroTurn();
			Device.Click(BackpackMenu.Instance.gameObject);
			Device.Click(Find("Healing Potion"));
			// The drag icon follows the chosen item, and its scale tells whether the thing under
			// the pointer is a valid target.
			GameObject dragIcon = Find("Drag Icon");

			GameObject heroCard = null;
			// Over each unit card the icon's scale is 1 for a hero and 0.7 for anything else; the
			// last hero card found is kept as the target used below.
			foreach (Transform card in Children(Find("Unit Cards")))
			{
				PointAtAndMove(card.gameObject);
				bool hero = UICardController.GetMouseOverCombatObject().Allegiance == Allegiance.Heroes;
				Assert.Equal(hero ? 1f : 0.7f, dragIcon.transform.localScale.x);
				heroCard = hero ? card.gameObject : heroCard;
			}

			// A right click cancels the item, returns to the consumables list and leaves the
			// potion unspent at quantity 1.
			Tap("MouseSecondary");
			Assert.False(ConsumableActionController.Active);
			Assert.IsType<ConsumablesMenu>(GameSceneMenuController.ActiveMenu);
			Assert.Equal(1, BackpackMenu.Consumables[0].Quantity);

			// The tonic dropped on a hero card raises that unit's health modification by 1 within
			// half a second and spends the tonic.
			Device.Click(Find("Toughening Tonic"));
			PointAtAndMove(heroCard);
			UnitScript target = (UnitScript)UICardController.GetMouseOverCombatObject();
			int health = target.Status.HealthModification;
			Tap("MousePrimary");
			Assert.True(Scene.RunUntil(() => target.Status.HealthModification == health + 1, 0.5f));
			Assert.Equal(0, BackpackMenu.Consumables[1].Quantity);
		}

		#endregion

		#region Menus

		[Fact]
		public void ATopBarButtonAsksFirstAndItsPopupHoldsTheInputUntilCancelled()
		{
			LoadToFormation();
			GameController game = GameController.Instance;
			AdventureManager adventure = AdventureManager.Instance;
			float fieldOfView = Camera.main.fieldOfView;
			// With nothing pointed at, one scroll notch changes the main camera's field of view.
			Scroll();
			Assert.NotEqual(fieldOfView, Camera.main.fieldOfView);

			Device.Click(Find("Main Menu Button"));
			ConfirmationPopup popup = Assert.IsType<ConfirmationPopup>(GameSceneMenuController.ActiveMenu);
			Assert.Equal("Exit to Main Menu?", popup.GetComponentsInChildren<TextMeshProUGUI>().First(t => t.name == "Display Text").text);
			// The popup holds the game's input and the camera until it is answered.
			fieldOfView = Camera.main.fieldOfView;
			Scroll();
			Assert.Equal(fieldOfView, Camera.main.fieldOfView);
			// Holding the highlight control for a frame shows no floating unit UI while the popup
			// is open.
			Device.Press("HighlightFloatingUI");
			Engine.Step();
			Assert.All(Children(Find("Unit UIs")), ui => Assert.False(ui.gameObject.activeSelf));
			Device.Release("HighlightFloatingUI");
			// Two start presses would confirm the formation if the popup did not hold input, so
			// the state staying in formation setup proves the popup blocks it.
			Tap("GamepadStart");
			Tap("GamepadStart");
			Assert.Equal(GameStateID.HeroFormationSetup, GameController.CurrentGameStateID);

			// Cancelling closes the popup within half a second, and the same GameController
			// instance shows the scene was not reloaded.
			Device.Click(Find("Cancel Button"));
			Assert.True(Scene.RunUntil(() => GameSceneMenuController.ActiveMenu == null, 0.5f));
			Assert.Same(game, GameController.Instance);
		}

		[Fact]
		public void ActionConfirmationFollowsItsPointAndAnswersOnce()
		{
			LoadToFormation();
			Vector3 anchor = new Vector3(3f, 0f, 2f);
			int confirmed = 0, cancelled = 0;
			GameSceneMenuController.ShowActionConfirmation(anchor, () => confirmed++, () => cancelled++);
			ActionConfirmationUI confirmation = Assert.IsType<ActionConfirmationUI>(GameSceneMenuController.ActiveMenu);
			// The confirmation sits 64 pixels below the anchor's screen point; for example an
			// anchor drawn at (400, 300) puts it at (400, 236).
			AssertNear(Camera.main.WorldToScreenPoint(anchor) + new Vector3(0f, -64f, 0f), confirmation.transform.position);

			Vector3 before = confirmation.transform.position;
			// Moving the camera without a transition changes the anchor's screen point, and one
			// frame is enough for the confirmation to follow it.
			SimpleCameraControls.Instance.SetCameraPosition(new Vector3(6f, 0f, 6f), false);
			Engine.Step();
			Assert.NotEqual(before, confirmation.transform.position);
			AssertNear(Camera.main.WorldToScreenPoint(anchor) + new Vector3(0f, -64f, 0f), confirmation.transform.position);

			Device.Click(Find("Confirm Button"));
			Engine.Step();
			// Confirming runs only the confirm callback, once, and closes the menu.
			Assert.Equal((1, 0), (confirmed, cancelled));
			Assert.Null(GameSceneMenuController.ActiveMenu);

			GameSceneMenuController.ShowActionConfirmation(anchor, () => confirmed++, () => cancelled++);
			Tap("MouseSecondary");
			Assert.Equal((1, 1), (confirmed, cancelled));

			// Showing a menu by id with closeOpenMenus replaces what is open; showing it again keeps the one.
			GameSceneMenuController.ShowActionConfirmation(anchor, () => confirmed++, () => cancelled++);
			// Passing true closes the confirmation and opens the consumables menu; passing false
			// for the same id does not add a second copy, so one MenuScript remains once the
			// closed menu is gone.
			GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.ConsumableItems, true);
			GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.ConsumableItems, false);
			Assert.IsType<ConsumablesMenu>(GameSceneMenuController.ActiveMenu);
			Assert.True(Scene.RunUntil(() => Engine.SceneObjects().Count(g => g.GetComponent<MenuScript>()) == 1, 0.5f));
			GameSceneMenuController.CloseMenu(GameSceneMenuID.ConsumableItems);
			Assert.Null(GameSceneMenuController.ActiveMenu);
		}

		[Fact]
		public void ActionWheelOffersTheActiveHerosAbilitiesAndAimsTheChosenOne()
		{
			LoadToFormation();
			PlayToHeroTurn();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(u => u.Name == "Knight");
			MouseOver(knight);
			// Holding the press on the active hero starts a drag; tooltip requests made during the
			// drag show nothing.
			Device.Press("MousePrimary");
			Engine.Step();
			Assert.True(ActionController.IsDraggingActiveUnit);
			Tooltips.ShowObjectiveTooltip("Defeat the Consul");
			Assert.Empty(ShownTooltips());
			Device.Release("MousePrimary");
			Engine.Step();

			Tap("OpenUnitActionWheel");
			Assert.IsType<UnitActionWheel>(GameSceneMenuController.ActiveMenu);
			// Strike is always available to the knight, while Shield Bash is interactable only
			// when the knight's assigned die is RedSpecial.
			Assert.True(Find("Strike").GetComponent<Button>().interactable);
			Assert.Equal(knight.AssignedDice == ActionDiceFace.RedSpecial, Find("Shield Bash").GetComponent<Button>().interactable);
			Tap("MouseSecondary");
			Assert.Null(GameSceneMenuController.ActiveMenu);

			Tap("OpenUnitActionWheel");
			// Choosing Strike closes the wheel and puts the hero into aiming, during which tooltip
			// requests are again ignored.
			Device.Click(Find("Strike"));
			Assert.Null(GameSceneMenuController.ActiveMenu);
			Assert.True(ActionController.ActiveUnitIsAiming);
			Tooltips.ShowObjectiveTooltip("Defeat the Consul");
			Assert.Empty(ShownTooltips());
		}

		#endregion

		#region Tooltips

		[Fact]
		public void EachKindOfTooltipShowsAloneWithItsIconTitleAndText()
		{
			LoadToFormation();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(u => u.Name == "Knight");
			List<IAbility> abilities = knight.GetAbilities(AbilityTriggerType.OnCast);

			// Each ShowTooltip replaces the previous one, because AssertShown requires exactly one
			// shown tooltip after every call.
			Tooltips.ShowTooltip(abilities[0], Vector3.zero);
			AssertShown(abilities[0].Name, abilities[0].Icon.name);
			Tooltips.ShowTooltip(ActionDiceFace.PowerBonus, Vector3.zero);
			AssertShown("Power Bonus", "PowerBonus");
			// The expected title is the effect name followed by the third argument: Toughen with 1
			// gives "Toughen1", and Fire with 2 below gives "Fire2".
			Tooltips.ShowTooltip(StatusEffectFactory.CreateStatusEffect(knight, StatusEffectID.Toughen, 1, 2), Vector3.zero);
			AssertShown("Toughen1", "HeartPlus");
			Tooltips.ShowTooltip(new TileEffect(knight, TileEffectID.Fire, 2, 3), Vector3.zero);
			AssertShown("Fire2", "Fire");
			Tooltips.ShowTooltip(BackpackMenu.Consumables[0], Vector3.zero);
			AssertShown("Healing Potion", "Healing Potion");
			// A turn order token built with a null argument shows its title with no icon sprite.
			Tooltips.ShowTooltip(new TurnOrderToken(UnitGroupType.Squad, 1, null), Vector3.zero);
			AssertShown("Consul Squad Activation", null);

			// A list appears one after another as one group.
			Tooltips.ShowTooltip(new List<IAbility>(abilities), Vector3.zero);
			Assert.Single(ShownTooltips());
			Assert.True(Scene.RunUntil(() => abilities.Select(a => a.Name).SequenceEqual(ShownTooltips().Select(t => Text(t, "Title"))), 0.1f));

			// Objective and plain text tooltips put their text in the Description part, and within
			// 0.3 seconds the replaced tooltips are removed so only one UITooltip remains.
			Tooltips.ShowObjectiveTooltip("Defeat the Consul");
			Assert.Equal("Defeat the Consul", Text(ShownTooltips().Single(), "Description"));
			Tooltips.ShowTooltip("Plain");
			Assert.Equal("Plain", Text(ShownTooltips().Single(), "Description"));
			Assert.True(Scene.RunUntil(() => Object.FindObjectOfType<Tooltips>().GetComponentsInChildren<UITooltip>().Length == 1, 0.3f));
		}

		[Fact]
		public void TooltipsFollowTheMouseOnScreenAndExpire()
		{
			LoadToFormation();
			// The help button's tooltip appears on hover and goes away when the pointer leaves.
			Device.PointAt(Find("Help Button"));
			Assert.Equal("Help", TooltipText());
			Device.PointAt(null);
			Assert.Empty(ShownTooltips());

			Device.PointAt(Find("Turn Order"));
			Tooltips.ShowTooltip("Follow");
			UITooltip tooltip = ShownTooltips().Single();
			// The tooltip is drawn 4 pixels right of and 4 below the mouse: a mouse at (500, 400)
			// puts it at (504, 396).
			Device.MousePosition = new Vector3(500f, 400f, 0f);
			Engine.Step();
			AssertNear(new Vector3(504f, 396f, 0f), tooltip.transform.position);
			// With the mouse in the top-right corner, the tooltip is moved so all four corners
			// stay within the screen.
			Device.MousePosition = new Vector3(Screen.width - 1f, Screen.height - 1f, 0f);
			Engine.Step();
			Vector3[] corners = new Vector3[4];
			((RectTransform)tooltip.transform).GetWorldCorners(corners);
			Assert.All(corners, c => Assert.True(c.x >= 0f && c.x <= Screen.width && c.y >= 0f && c.y <= Screen.height));

			// The tooltip stays active for at least 3 seconds, then turns inactive and starts
			// fading within half a second, then is destroyed within 0.3 seconds.
			Assert.False(Scene.RunUntil(() => !tooltip.Active, 3f));
			Assert.True(Scene.RunUntil(() => !tooltip.Active && tooltip.GetComponent<CanvasGroup>().alpha < 1f, 0.5f));
			Assert.True(Scene.RunUntil(() => !tooltip, 0.3f));
		}

		#endregion

		#region Unit UI

		[Fact]
		public void UnitsGetFloatingUIsCardsTextsAndThoughtBubbles()
		{
			LoadToFormation();
			List<UnitScript> units = UnitController.GetUnits();
			// There is one floating UI per unit, hidden unless the highlight control is held, and
			// floating UI i follows unit i of GetUnits.
			List<Transform> floating = Children(Find("Unit UIs"));
			Assert.Equal(units.Count, floating.Count);
			Assert.All(floating, ui => Assert.False(ui.gameObject.activeSelf));
			Device.Press("HighlightFloatingUI");
			Engine.Step();
			Assert.All(floating, ui => Assert.True(ui.gameObject.activeSelf));
			// A shown floating UI is placed at the screen point 2 world units above its unit.
			AssertNear(Camera.main.WorldToScreenPoint(units[0].transform.position + new Vector3(0f, 2f, 0f)), floating[0].position);
			Device.Release("HighlightFloatingUI");
			Engine.Step();
			Assert.All(floating, ui => Assert.False(ui.gameObject.activeSelf));

			// Pointing at each card in turn and reading the unit under the pointer shows that the
			// cards cover every unit exactly once, compared by name.
			List<ICombatObject> carded = Children(Find("Unit Cards")).Select(card =>
			{
				Device.PointAt(card.gameObject);
				return UICardController.GetMouseOverCombatObject();
			}).ToList();
			Assert.Equal(units.Cast<ICombatObject>().OrderBy(u => u.Name), carded.OrderBy(u => u.Name));
			Device.PointAt(null);
			Assert.Null(UICardController.GetMouseOverCombatObject());

			// A rally shows a "Rally!" text prompt that removes itself within 5 seconds.
			units[0].WasRallied();
			Text prompt = Find("Text Prompts").GetComponentInChildren<Text>();
			Assert.Equal("Rally!", prompt.text);
			Assert.True(Scene.RunUntil(() => !prompt, 5f));

			Tap("GamepadStart");
			Tap("GamepadStart");
			Tap("MousePrimary");
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase && TurnOrder.IsHumanTurn, 30f));
			UnitScript hero = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0];
			// Assigning a die pops a thought bubble over the hero whose icon sprite is named after
			// the die face; the bubble is gone within 2.1 seconds.
			DropDie(hero);
			Image bubble = hero.GetComponentsInChildren<Image>().Single(i => i.name == "Icon" && i.transform.parent.name == "Thought Bubble(Clone)");
			Assert.Equal(hero.AssignedDice.ToString(), bubble.sprite.name);
			Assert.True(Scene.RunUntil(() => !bubble, 2.1f));
		}

		#endregion

		#region Playing

		private static void LoadToFormation()
		{
			// Waits up to 10 seconds for formation setup, then steps one more frame so that state
			// has run before the test acts.
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));
			Engine.Step();
		}

		/// <summary>
		/// Plays player 0 through the device from the formation to their first turn of the activation phase:
		/// confirms the formation with the gamepad's start button (the first press switches to the gamepad),
		/// goes back to the mouse and drops each die on a hero.
		/// </summary>
		private static void PlayToHeroTurn()
		{
			// The first start press switches input to the gamepad and the second confirms the
			// formation; the mouse click switches input back to the mouse.
			Tap("GamepadStart");
			Tap("GamepadStart");
			Tap("MousePrimary");
			// Each human setup turn drops a die on the first hero still without one, with AI turns
			// waited out in between, until the primary action phase begins; First throws if every
			// hero already has a die.
			while (GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase)
			{
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.PrimaryActionPhase
					|| GameController.CurrentGameStateID == GameStateID.SetupPhase && TurnOrder.IsHumanTurn, 30f));
				if (GameController.CurrentGameStateID == GameStateID.SetupPhase)
					DropDie(UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).First(u => u.AssignedDice == ActionDiceFace.None));
			}
			// The primary action phase can open on an AI turn, so this waits up to 60 seconds for
			// the human turn.
			Assert.True(Scene.RunUntil(() => TurnOrder.IsHumanTurn, 60f));
		}

		private static void DropDie(UnitScript hero)
		{
			// The press happens where the pointer already is, and a frame passes before the
			// pointer moves, so the pointed die is picked up; releasing over the hero's square
			// assigns it.
			Device.Press("MousePrimary");
			Engine.Step();
			MouseOver(hero);
			Device.Release("MousePrimary");
			Engine.Step();
		}

		/// <summary>A press seen for one frame and released by the next.</summary>
		private static void Tap(string control)
		{
			// The second step gives the game a frame in which the control is no longer held.
			Device.Tap(control);
			Engine.Step();
			Engine.Step();
		}

		/// <summary>Moves the mouse onto the unit's square, and waits so the next press is no double click.</summary>
		private static void MouseOver(UnitScript unit)
		{
			// Pointing at no UI object first makes the mouse position alone decide what lies under
			// the pointer.
			Device.PointAt(null);
			Device.MousePosition = Camera.main.WorldToScreenPoint(unit.CurrentSquare.WorldPos);
			Scene.RunUntil(() => false, 0.4f);
		}

		private static void PointAtAndMove(GameObject uiObject)
		{
			Device.PointAt(uiObject);
			// The one-pixel move gives the game a frame with mouse movement over the object, which
			// the drag icon scale depends on.
			Device.MousePosition += new Vector3(1f, 0f, 0f);
			Engine.Step();
		}

		private static void Scroll()
		{
			// Pointing at no UI object lets the scroll reach the camera; resetting the axis after
			// one frame makes it a single notch.
			Device.PointAt(null);
			Device.SetAxis("MouseScroll", 1f);
			Engine.Step();
			Device.SetAxis("MouseScroll", 0f);
		}

		#endregion

		#region Looking

		private static GameObject Find(string name)
		{
			// Only active objects match, and First throws if none has the name, so a missing or
			// hidden object fails the test here.
			return Engine.SceneObjects().First(g => g.name == name && g.activeInHierarchy);
		}

		private static List<Transform> Children(GameObject parent)
		{
			// Children are kept in hierarchy order, and the Where skips children already
			// destroyed, since a destroyed Unity object converts to false.
			return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i)).Where(t => t).ToList();
		}

		private static int ZoneMarkers()
		{
			// Counts only instantiated markers lying directly under the board object.
			return Children(Find("Board")).Count(t => t.name == "Zone Marker(Clone)");
		}

		private static List<UITooltip> ShownTooltips()
		{
			// Inactive tooltips that are still fading out are left out.
			return Object.FindObjectOfType<Tooltips>().GetComponentsInChildren<UITooltip>().Where(t => t.Active).ToList();
		}

		private static string Text(Component tooltip, string part)
		{
			// Single throws unless exactly one text element has that name.
			return tooltip.GetComponentsInChildren<TextMeshProUGUI>().Single(t => t.name == part).text;
		}

		private static string TooltipText()
		{
			return Text(ShownTooltips().Single(), "Description");
		}

		private static void AssertShown(string title, string iconName)
		{
			UITooltip tooltip = ShownTooltips().Single();
			Assert.Equal(title, Text(tooltip, "Title"));
			Sprite icon = tooltip.GetComponentsInChildren<Image>().Single(i => i.name == "Icon").sprite;
			// A missing sprite compares as a null name, which is what a tooltip without an icon
			// expects.
			Assert.Equal(iconName, icon ? icon.name : null);
		}

		private static void AssertNear(Vector3 expected, Vector3 actual)
		{
			// Positions match within a hundredth of a unit, and the message shows both vectors
			// when they do not.
			Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
		}

		#endregion

		#region Shown in play

		[Fact]
		public void TheDicePoolShowsThePlayersDiceAndThePointedDieIsTheOneTaken()
		{
			LoadToFormation();
			Tap("GamepadStart");
			Tap("GamepadStart");
			Tap("MousePrimary");
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.SetupPhase && TurnOrder.IsHumanTurn, 30f));
			// In the first human setup turn the pool shows three dice, one child per die.
			List<Transform> dice = Children(Find("Dice Pool"));
			Assert.Equal(3, dice.Count);

			// The die's tooltip uses the same sprite as the die, and after the drop the hero's
			// face name equals that sprite name, so the pointed die is the one taken and the pool
			// shrinks to two.
			string face = dice[2].GetComponent<Image>().sprite.name;
			Device.PointAt(dice[2].gameObject);
			Assert.Equal(face, ShownTooltips().Single().GetComponentsInChildren<Image>().Single(i => i.name == "Icon").sprite.name);
			UnitScript hero = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0];
			DropDie(hero);
			Assert.Equal(face, hero.AssignedDice.ToString());
			Assert.Equal(2, Children(Find("Dice Pool")).Count);
		}

		[Fact]
		public void TheTurnOrderBarDrawsOneIconPerTokenInRoundOrder()
		{
			LoadToFormation();
			PlayToHeroTurn();
			List<Transform> tokens = Children(Find("Turn Order")).Where(t => t.name.StartsWith("Token")).ToList();
			// Tokens are checked by sprite name in round order, alternating hero turns with the
			// Consul's pack, squad and spawn point.
			Assert.Equal(new[] { "Hero Token", "Pack Token", "Hero Token", "Squad Token", "Hero Token", "SpawnPoint Token" }, tokens.Select(t => t.GetComponent<Image>().sprite.name));

			Device.PointAt(tokens[3].gameObject);
			AssertShown("Consul Squad Activation", "Squad Token");
		}

		[Fact]
		public void UnitCardsShowTheirUnitsPortraitAndHighlightItAndTheDockIsInForTheActivationPhase()
		{
			LoadToFormation();
			RectTransform dock = (RectTransform)Find("Unit Cards").transform;
			// During formation the card dock sits at a y of -192; once the activation phase begins
			// it moves to 16 within half a second.
			Assert.True(Scene.RunUntil(() => dock.anchoredPosition.y == -192f, 0.5f));
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(u => u.Name == "Knight");
			// The knight's card is found by matching its sprite to the knight's portrait.
			Transform card = Children(dock.gameObject).Single(c => c.GetComponent<Image>().sprite == knight.UnitPortrait);
			Device.PointAt(card.gameObject);
			// Hovering the card marks the knight itself as moused over, and leaving clears it.
			Assert.True(knight.MouseOver);
			Device.PointAt(null);
			Assert.False(knight.MouseOver);

			PlayToHeroTurn();
			Assert.True(Scene.RunUntil(() => dock.anchoredPosition.y == 16f, 0.5f));
		}

		[Fact]
		public void AFloatingUIShowsItsUnitsHealthAndStatusEffectIconsWithTheirTooltips()
		{
			LoadToFormation();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(u => u.Name == "Knight");
			// The floating UI is found by the knight's index in GetUnits, relying on the order
			// checked in the floating UI test.
			Transform ui = Children(Find("Unit UIs"))[UnitController.GetUnits().IndexOf(knight)];
			// After losing 3 health the knight's text reads "5/8", so current and maximum health
			// are shown as current/max.
			knight.DirectHealthChange(-3);
			Assert.Equal("5/8", ui.GetComponentInChildren<TextMeshProUGUI>(true).text);

			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(knight, StatusEffectID.Toughen, 1, 2));
			Device.Press("HighlightFloatingUI");
			Engine.Step();
			// The status icon's object is named after the effect's title, the same title its
			// tooltip shows.
			Device.PointAt(Children(ui.gameObject).Single(t => t.name == "Toughen1").gameObject);
			AssertShown("Toughen1", "HeartPlus");
		}

		[Fact]
		public void PointingAtAWheelButtonOrASquareShowsTheTooltipOfWhatIsThere()
		{
			LoadToFormation();
			PlayToHeroTurn();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(u => u.Name == "Knight");
			MouseOver(knight);
			// Hovering the active hero's square shows one tooltip per ability, in the order
			// GetAllAbilities returns them.
			Assert.Equal(knight.GetAllAbilities().Select(a => a.Name), ShownTooltips().Select(t => Text(t, "Title")));

			// A square holding a tile effect shows that effect's tooltip, while the empty
			// neighbouring square shows the objective text.
			DungeonController.GetSquareScript(4, 4).SetTileEffect(new TileEffect(knight, TileEffectID.Fire, 2, 3));
			MouseOverSquare(4, 4);
			AssertShown("Fire2", "Fire");
			MouseOverSquare(3, 4);
			Assert.Equal("Defeat every Consul unit and spawner.", TooltipText());

			MouseOver(knight);
			Tap("MousePrimary");
			Tap("OpenUnitActionWheel");
			IAbility strike = knight.GetAbilities(AbilityTriggerType.OnCast).Single(a => a.Name == "Strike");
			Device.PointAt(Find("Strike"));
			AssertShown(strike.Name, strike.Icon.name);
		}

		private static void MouseOverSquare(int x, int y)
		{
			// Unlike MouseOver, the pointed UI object is not cleared and only one frame passes, so
			// this relies on nothing being pointed at already.
			Device.MousePosition = Camera.main.WorldToScreenPoint(DungeonController.GetSquareScript(x, y).WorldPos);
			Engine.Step();
		}

		#endregion
	}
}
