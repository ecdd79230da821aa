/*
 * Tests the tutorial layer: slides that gate the player's clicks, settings that skip formation or
 * the dice phase and hide the retreat, continuing to the next tile, and the trigger components
 * that react to game events. A test sets GameScene.Tutorial before Scene.Load to configure the
 * TutorialController, writing its private fields by name with GameScene.Set. Triggers are built on
 * new GameObjects the same way, with an OnTrigger event that counts into _fired. Dispose
 * deactivates every trigger and tutorial script in the scene and clears GameScene.Tutorial, so no
 * listeners reach the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CharacterData.Hero;
using ElteTor.Tutorial;
using Encounter;
using Host;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.GameStates;
using SolroRel.Tutorials;
using SolroRel.UI.Menus;
using SolroRel.Units;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// xUnit makes a new instance for each test and calls Dispose after it, so _fired is fresh per
	/// test.
	/// </summary>
	public class TutorialTests : IDisposable
	{
		/// <summary>
		/// Each created trigger is entered with 0, so reading a trigger that never fired gives 0
		/// instead of throwing.
		/// </summary>
		private readonly Dictionary<GenericTrigger, int> _fired = new Dictionary<GenericTrigger, int>();

		/// <summary>Leaves no tutorial of this test listening to the game's static events, and the next scene without one.</summary>
		public void Dispose()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				foreach (GenericTrigger trigger in go.GetComponents<GenericTrigger>())
					trigger.Deactivate();
				foreach (TutorialScript script in go.GetComponents<TutorialScript>())
					script.Deactivate();
			}
			GameScene.Tutorial = null;
		}

		[Fact]
		public void ATutorialEncounterIsPlayedSlideBySlideWithTheDevice()
		{
			// An empty setup still installs the tutorial, with its default settings.
			GameScene.Tutorial = controller => { };
			Scene.Load(true);
			TutorialController tutorial = TutorialController.Instance;
			Image slide = Object("Tutorial Image").GetComponent<Image>();
			Transform indicator = Object("Mouse Indicator").transform;

			Assert.True(Scene.RunUntil(() => tutorial.ActiveTutorial != null, 30f));
			UnitScript knight = Unit("hero-knight"), cleric = Unit("hero-cleric");
			Assert.Equal("Select The Knight", tutorial.ActiveTutorial.name);
			Assert.True(slide.gameObject.activeSelf);
			Assert.Equal("Select The Knight", slide.sprite.name);
			// This slide hides the panel's Confirm button.
			Assert.False(Object("Confirm Button").activeSelf);

			// The slide keeps the backpack shut, and the clicks and the indicator to itself.
			BackpackMenu.OpenBackpack();
			Assert.False(BackpackMenu.IsOpen);
			// While the slide waits for the Knight, a click on the Cleric selects nothing and the
			// indicator does not follow the pointer.
			MouseOver(cleric);
			Click();
			Assert.Null(UnitController.GetActiveUnit());
			Assert.NotEqual(cleric.CurrentSquare.WorldPos, indicator.position);
			MouseOver(knight);
			Click();
			// Clicking the Knight completes the slide and shows the next one.
			Assert.Equal("Use A Potion", tutorial.ActiveTutorial.name);
			Assert.Equal("Use A Potion", slide.sprite.name);
			Assert.Same(knight, UnitController.GetActiveUnit());

			// Off the Knight the click is refused and the potion stays in hand; on him it is drunk.
			Device.Click(Object("Backpack"));
			Assert.True(BackpackMenu.IsOpen);
			Device.Click(Object("Healing Potion"));
			MouseOver(cleric);
			// Now the indicator follows the pointer onto the Cleric.
			Assert.Equal(cleric.CurrentSquare.WorldPos, indicator.position);
			// Clicking the Cleric is refused: the slide stays and the potion action stays active.
			Click();
			Assert.Equal("Use A Potion", tutorial.ActiveTutorial.name);
			Assert.True(SolroRel.ConsumableActions.ConsumableActionController.Active);
			MouseOver(knight);
			Click();
			Assert.Equal("End The Activation", tutorial.ActiveTutorial.name);
			Assert.DoesNotContain(BackpackMenu.Consumables, item => item.Name == "Healing Potion" && item.Quantity > 0);

			// Two double clicks on the Knight skip his move and his action: his activation ends.
			MouseOver(cleric);
			MouseOver(knight);
			// Four clicks make two double clicks.
			for (int i = 0; i < 4; i++)
				Click();
			Assert.True(Scene.RunUntil(() => tutorial.ActiveTutorial is TutorialPopup, 5f));
			TutorialScript popup = tutorial.ActiveTutorial;
			// The popup is parented under the Tutorial Panel and the slide image is hidden.
			Assert.Same(Object("Tutorial Panel").transform, popup.transform.parent);
			Assert.False(slide.gameObject.activeSelf);
			// The popup fades in to full alpha within half a second.
			Assert.True(Scene.RunUntil(() => popup.GetComponent<CanvasGroup>().alpha == 1f, 0.5f));

			Device.Click(Object("Close Button"));
			Engine.Step();
			Assert.Null(tutorial.ActiveTutorial);
			// Unity's overloaded == reports the destroyed popup as null.
			Assert.True(popup == null);
		}

		[Fact]
		public void TheTutorialSkipsFormationAndTheDicePhaseAndHidesTheRetreatAsItsSettingsSay()
		{
			GameHeroData mage = new GameHeroData();
			// Hero data for the Mage, used by the setting that lets the tutorial bring its own
			// heroes.
			GameScene.Set(mage, "_heroSummaryData", Resources.Load<HeroSummaryData>("Hero Assets/Hero Summaries/Mage (hero-mage)"));
			var cases = new[]
			{
				(formation: true, dice: true, navigation: false, waitsIn: GameStateID.PrimaryActionPhase),
				(formation: true, dice: false, navigation: true, waitsIn: GameStateID.SetupPhase),
				(formation: false, dice: true, navigation: true, waitsIn: GameStateID.HeroFormationSetup),
			};
			foreach (var setting in cases)
			{
				// Writes the case's three settings. With navigation on, the Mage is added as the
				// tutorial's hero.
				GameScene.Tutorial = controller =>
				{
					GameScene.Set(controller, "_ignoreFormationSetup", setting.formation);
					GameScene.Set(controller, "_ignoreDicePhase", setting.dice);
					GameScene.Set(controller, "_allowNavigationToEltetor", setting.navigation);
					if (setting.navigation)
						controller.TutorialHeroes.Add(mage);
				};
				Scene.Load(true);
				// Reaches the expected state, then stays there for five seconds.
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == setting.waitsIn, 20f));
				Assert.False(Scene.RunUntil(() => GameController.CurrentGameStateID != setting.waitsIn, 5f));
				// The Retreat button shows only when navigation is allowed. The board then holds
				// only the tutorial's Mage, or else the default three heroes.
				Assert.Equal(setting.navigation, Object("Retreat Button").activeSelf);
				string[] heroes = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Select(unit => unit.UniqueID).ToArray();
				Assert.Equal(setting.navigation ? new[] { "hero-mage" } : new[] { "hero-knight", "hero-cleric", "hero-mage" }, heroes);
			}
		}

		[Fact]
		public void TheTutorialContinuesToTheNextTileWithItsHeroesAtFullHealthWhenItSaysSo()
		{
			foreach (bool maxHealth in new[] { false, true })
			{
				// Sets whether heroes start the next tile at full health.
				GameScene.Tutorial = controller => GameScene.Set(controller, "_startHeroesWithMaxHealth", maxHealth);
				Scene.Load();
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.RoundStart, 5f));
				var firstTile = AdventureManager.Instance.CurrentTileData;
				// Deals the Knight 3 damage before moving on.
				Unit("hero-knight").ResolveDirectCombatAction(null, new DirectActionData("Falling Rocks", -3, 0, 0));

				UnitController firstUnits = UnitController.Instance;
				TutorialController.Instance.ContinueToNextTile();
				// Waits for the next tile's UnitController, distinct from the first and holding
				// units.
				Assert.True(Scene.RunUntil(() => UnitController.Instance != firstUnits && UnitController.Instance != null && UnitController.GetUnits().Count > 0, 5f));

				Assert.NotSame(firstTile, AdventureManager.Instance.CurrentTileData);
				UnitScript knight = Unit("hero-knight");
				// The Knight is either healed to full or carries the 3 damage over.
				Assert.Equal(maxHealth ? knight.MaxHealth : knight.MaxHealth - 3, knight.CurrentHealth);
			}
		}

		[Fact]
		public void AWonTutorialTileMovesOnAfterItsEffectAndALostOneStays()
		{
			// Consul losing is a win, and Heroes losing is a loss.
			foreach (Allegiance loser in new[] { Allegiance.Consul, Allegiance.Heroes })
			{
				GameScene.Tutorial = controller => { };
				Scene.Load();
				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.RoundStart, 5f));
				var firstTile = AdventureManager.Instance.CurrentTileData;
				GameController game = GameController.Instance;
				AdventureTests.Defeat(loser);

				Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.EncounterEnd, 10f));
				bool won = loser == Allegiance.Consul;
				// The end effect appears within half a second only on a win.
				Assert.Equal(won, Scene.RunUntil(() => Engine.SceneObjects().Any(go => go.name == "Encounter End Effect(Clone)"), 0.5f));
				Assert.Same(game, GameController.Instance);
				// The controller is destroyed within 1.5 seconds, and the tile changes, only on a
				// win.
				Assert.Equal(won, Scene.RunUntil(() => game == null, 1.5f));
				Assert.Equal(won, firstTile != AdventureManager.Instance.CurrentTileData);
			}
		}

		[Fact]
		public void TriggersFireOnTheirOwnEventsOnly()
		{
			Scene.Load(true);
			// One step so the scene's controllers start before units are looked up.
			Engine.Step();
			UnitScript knight = Unit("hero-knight"), cleric = Unit("hero-cleric"), goblin = Unit("enemy-goblin");

			HeroDeathTrigger death = Trigger<HeroDeathTrigger>(activeAtStart: false);
			HeroReachedMaxAggro aggro = Trigger<HeroReachedMaxAggro>(deactivateWhenTriggered: false);
			HeroTookDamageTrigger damage = Trigger<HeroTookDamageTrigger>();
			// Activated by another step before its Start, it still listens only once.
			damage.Activate();
			HeroWasAssignedDiceTrigger dice = Trigger<HeroWasAssignedDiceTrigger>();
			GameScene.Set(dice, "_targetDiceFace", ActionDiceFace.PowerBonus);
			SkippedDicePhaseTrigger skipped = Trigger<SkippedDicePhaseTrigger>();
			UnitCalledRallyTrigger rally = Trigger<UnitCalledRallyTrigger>(deactivateWhenTriggered: false);
			UnitSelectedTrigger selected = Trigger<UnitSelectedTrigger>();
			GameScene.Set(selected, "_heroSummaryData", Resources.Load<HeroSummaryData>("Hero Assets/Hero Summaries/Knight (hero-knight)"));
			// Runs the new triggers' Start methods.
			Engine.Step();

			// Aggro on the goblin does not count. Three adjustments on the Knight give two
			// firings, since this trigger stays active.
			goblin.AdjustAggro(9);
			knight.AdjustAggro(8);
			knight.AdjustAggro(1);
			knight.AdjustAggro(1);
			Assert.Equal(2, _fired[aggro]);

			// An enemy's damage and a hero's healing do not fire it.
			goblin.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -1, 0, 0));
			cleric.ResolveDirectCombatAction(null, new DirectActionData("Spring", 1, 0, 0));
			Assert.Equal(0, _fired[damage]);
			knight.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -1, 0, 0));
			// The trigger fires on the Knight's damage and then deactivates, so the Cleric's
			// damage is missed. The count of 1 also shows the early Activate did not make it
			// listen twice.
			cleric.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -1, 0, 0));
			Assert.Equal(1, _fired[damage]);

			SelectionController.SelectUnit(Unit("hero-mage"), false);
			// Fires only for the hero set in _heroSummaryData, the Knight.
			Assert.Equal(0, _fired[selected]);
			SelectionController.SelectUnit(knight, false);
			Assert.Equal(1, _fired[selected]);

			goblin.AssignActionDice(ActionDiceFace.PowerBonus);
			// Fires only when a hero gets the target face.
			Assert.Equal(0, _fired[dice]);
			cleric.AssignActionDice(ActionDiceFace.PowerBonus);
			Assert.Equal(1, _fired[dice]);

			cleric.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -99, 0, 0));
			// Inactive at start, it ignores the Cleric's death. Once activated, it ignores an
			// enemy's death and counts the Knight's.
			Assert.Equal(0, _fired[death]);
			death.Activate();
			goblin.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -99, 0, 0));
			Assert.Equal(0, _fired[death]);
			knight.ResolveDirectCombatAction(null, new DirectActionData("Spikes", -99, 0, 0));
			Assert.Equal(1, _fired[death]);

			Unit("hero-mage").CallRally();
			Unit("enemy-goblin-archer").CallRally();
			// Rallies by either side count.
			Assert.Equal(2, _fired[rally]);
			UnityEngine.Object.Destroy(rally.gameObject);
			// After the trigger's object is destroyed, at the end of the step, rallies no longer
			// reach it.
			Engine.Step();
			Unit("hero-mage").CallRally();
			Assert.Equal(2, _fired[rally]);

			Assert.Equal(0, _fired[skipped]);
			GameController.Instance.SkippedDicePhase();
			Assert.Equal(1, _fired[skipped]);
		}

		[Fact]
		public void AGameStateTriggerFiresOnceAtTheEndOfItsFrame()
		{
			Scene.Load();
			// Stays active after firing. The other trigger is never activated.
			GameStateChangedTrigger roundStart = Trigger<GameStateChangedTrigger>(deactivateWhenTriggered: false);
			GameScene.Set(roundStart, "_targetGameState", GameStateID.RoundStart);
			GameStateChangedTrigger idle = Trigger<GameStateChangedTrigger>(activeAtStart: false);
			GameScene.Set(idle, "_targetGameState", GameStateID.RoundStart);
			Engine.Step();
			// The -1 shows whether the handler ran at all.
			int firedInItsFrame = -1;
			// Reads the count during the RoundStart change itself.
			GameStateChanged seen = id => { if (id == GameStateID.RoundStart) firedInItsFrame = _fired[roundStart]; };
			GameController.OnGameStateChanged += seen;

			Assert.True(Scene.RunUntil(() => GameController.Instance.RoundCount == 2 && GameController.CurrentGameStateID == GameStateID.SetupPhase, 600f));
			// The count was still 0 inside the state change, so the trigger fires later in that
			// frame. By round two's setup it has fired once.
			Assert.Equal(0, firedInItsFrame);
			Assert.Equal(1, _fired[roundStart]);
			roundStart.Deactivate();
			// Deactivating and activating again does not make it fire again by round three's
			// setup.
			roundStart.Activate();
			Assert.True(Scene.RunUntil(() => GameController.Instance.RoundCount == 3 && GameController.CurrentGameStateID == GameStateID.SetupPhase, 600f));
			Assert.Equal(1, _fired[roundStart]);
			Assert.Equal(0, _fired[idle]);
			GameController.OnGameStateChanged -= seen;
		}

		[Fact]
		public void TheNewestActiveTutorialIsOnTopUntilItIsDone()
		{
			GameScene.Tutorial = controller => { };
			Scene.Load(true);
			TutorialController tutorial = TutorialController.Instance;
			TutorialScript select = Object("Select The Knight").GetComponent<TutorialScript>();
			TutorialScript wait = Object("End The Activation").GetComponent<TutorialScript>();
			// The Knight slide starts on top.
			Assert.True(Scene.RunUntil(() => tutorial.ActiveTutorial == select, 30f));

			// The slide shows the panel's confirm button, which completes it; it hands on to the popup.
			wait.Activate();
			Assert.Same(wait, tutorial.ActiveTutorial);
			// Confirm completes it: a popup comes on top and the Confirm button hides again.
			Device.Click(Object("Confirm Button"));
			TutorialScript popup = tutorial.ActiveTutorial;
			Assert.IsType<TutorialPopup>(popup);
			Assert.False(Object("Confirm Button").activeSelf);

			Device.Click(Object("Close Button"));
			// Closing the popup brings back the Knight slide.
			Assert.Same(select, tutorial.ActiveTutorial);
		}

		[Fact]
		public void ATutorialWindowShowsItsTitleAndImageAndClosesWhole()
		{
			// Builds the window on an empty engine, without loading a scene.
			Engine.Reset();
			GameObject window = new GameObject("Tutorial Window");
			GameObject content = new GameObject("Content");
			content.transform.SetParent(window.transform, false);
			content.AddComponent<Image>();
			content.AddComponent<TextMeshProUGUI>();
			TutorialWindowManager manager = content.AddComponent<TutorialWindowManager>();
			GameScene.Set(manager, "_tutorialWindowTitleText", content.GetComponent<TextMeshProUGUI>());
			GameScene.Set(manager, "_tutorialImage", content.GetComponent<Image>());
			// The object that CloseWindow destroys.
			GameScene.Set(manager, "_tutorialParentObject", window);
			Sprite dice = new Sprite { name = "Dice Slide" };

			manager.Initialize("Action Dice", dice);
			Assert.Equal("Action Dice", content.GetComponent<TextMeshProUGUI>().text);
			Assert.Same(dice, content.GetComponent<Image>().sprite);

			manager.CloseWindow();
			Engine.Step();
			// Destroy takes effect after the step, and both the window and the manager on its
			// child then compare equal to null.
			Assert.True(window == null && manager == null);
		}

		private T Trigger<T>(bool activeAtStart = true, bool deactivateWhenTriggered = true) where T : GenericTrigger
		{
			T trigger = new GameObject(typeof(T).Name).AddComponent<T>();
			// Sets the trigger's fields before its Start runs on the next step.
			GameScene.Set(trigger, "activeAtStart", activeAtStart);
			GameScene.Set(trigger, "deactivateWhenTriggered", deactivateWhenTriggered);
			UnityEngine.Events.UnityEvent onTrigger = new UnityEngine.Events.UnityEvent();
			onTrigger.AddListener(() => _fired[trigger]++);
			GameScene.Set(trigger, "OnTrigger", onTrigger);
			_fired[trigger] = 0;
			return trigger;
		}

		private static UnitScript Unit(string id)
		{
			return UnitController.GetUnits().First(unit => unit.UniqueID == id);
		}

		private static GameObject Object(string name)
		{
			// Takes the last scene object with the name, unlike InputTests' Find, which takes the
			// first.
			return Engine.SceneObjects().Last(go => go.name == name);
		}

		/// <summary>Moves the mouse off the UI onto the unit's square.</summary>
		private static void MouseOver(UnitScript unit)
		{
			// Clears any UI hover first, so the board receives the pointer.
			Device.PointAt(null);
			Device.MousePosition = Camera.main.WorldToScreenPoint(unit.CurrentSquare.WorldPos);
			Engine.Step();
		}

		private static void Click()
		{
			// Two steps after the tap, so the click is handled before the next action.
			Device.Tap("MousePrimary");
			Engine.Step();
			Engine.Step();
		}
	}
}
