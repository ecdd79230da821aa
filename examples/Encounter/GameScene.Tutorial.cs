using System;
using System.Collections.Generic;
using CharacterData.Hero;
using Loot.Consumables;
using SolroRel.GameStates;
using SolroRel.Tutorials;
using SolroRel.VFX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Encounter
{
	public static partial class GameScene
	{
		/// <summary>
		/// When set, the scene also holds a tutorial: its controller with a tutorial tile's settings, the panel
		/// its slides show on, and a chain wired by their events: when the activation phase starts, select the
		/// Knight, then use a Healing Potion on him, then end an activation (or confirm the slide), then close
		/// the popup. Each event the game raises in play spawns its effect, and a won encounter spawns its
		/// own and then moves on to the next tile. The controller is handed to this before the scene wakes,
		/// to change its settings.
		/// </summary>
		public static Action<TutorialController> Tutorial { get; set; }

		private static void BuildTutorial(GameObject canvas)
		{
			GameObject root = Root("Tutorial");
			TutorialController controller = root.AddComponent<TutorialController>();
			Set(controller, "_ignoreFormationSetup", true);
			Set(controller, "_ignoreDicePhase", true);
			Set(controller, "_startHeroesWithMaxHealth", true);
			Set(controller, "_skipEncounterEndPhase", true);

			GameObject panel = UI("Tutorial Panel", canvas, typeof(TutorialPanel));
			Set(panel.GetComponent<TutorialPanel>(), "_tutorialImage", UI("Tutorial Image", panel, typeof(Image)).GetComponent<Image>());
			Set(panel.GetComponent<TutorialPanel>(), "_confirmButton", Button("Confirm Button", panel));

			HeroSummaryData knight = Resources.Load<HeroSummaryData>("Hero Assets/Hero Summaries/Knight (hero-knight)");

			SelectUnit select = Slide<SelectUnit>("Select The Knight", root);
			Set(select, "_heroSummaryData", knight);

			UseConsumableOnUnit potion = Slide<UseConsumableOnUnit>("Use A Potion", root);
			Set(potion, "_heroSummaryData", knight);
			Set(potion, "_targetConsumableItem", Resources.Load<ConsumableItemData>("Consumable Items/Healing Potion"));
			Set(potion, "allowBackpackMenu", true);

			WaitForActivationEnd wait = Slide<WaitForActivationEnd>("End The Activation", root);
			Set(wait, "allowsMouseIndicatorUpdate", true);
			Set(wait, "_showConfirmButton", true);

			GameObject popup = Prefab("Tutorial Popup", typeof(RectTransform), typeof(CanvasGroup), typeof(TutorialPopup));
			Set(popup.GetComponent<TutorialPopup>(), "_canvasGroup", popup.GetComponent<CanvasGroup>());
			Set(popup.GetComponent<TutorialPopup>(), "_closeButton", Button("Close Button", popup));

			GameStateChangedTrigger start = Child("Activation Phase Trigger", root, typeof(GameStateChangedTrigger)).GetComponent<GameStateChangedTrigger>();
			Set(start, "_targetGameState", GameStateID.PrimaryActionPhase);
			Set(start, "activeAtStart", true);

			Set(start, "OnTrigger", Calls(select.Activate));
			Set(select, "OnCompleted", Calls(potion.Activate));
			Set(potion, "OnCompleted", Calls(wait.Activate));
			Set(wait, "OnCompleted", Calls(() => controller.CreateTutorialPopup(popup)));

			Cue<HeroTookDamageTrigger>("Hero Took Damage", root);
			Set(Cue<HeroWasAssignedDiceTrigger>("Hero Was Assigned Dice", root), "_targetDiceFace", SolroRel.ActionDiceFace.PowerBonus);
			Cue<HeroDeathTrigger>("Hero Death", root);
			Set(Cue<UnitSelectedTrigger>("Knight Selected", root), "_heroSummaryData", knight);
			Cue<SkippedDicePhaseTrigger>("Skipped Dice Phase", root);
			Cue<HeroReachedMaxAggro>("Hero Reached Max Aggro", root);
			Cue<UnitCalledRallyTrigger>("Unit Called Rally", root);
			GameStateChangedTrigger end = Cue<GameStateChangedTrigger>("Encounter End", root);
			Set(end, "_targetGameState", GameStateID.EncounterEnd);
			EffectsSpawner won = end.GetComponent<EffectsSpawner>();
			Set(end, "OnTrigger", Calls(() => { if (!Program.PartyDefeated()) won.SpawnEffects(); }));
			Set(won, "_onComplete", Calls(controller.ContinueToNextTile));

			Tutorial(controller);
		}

		private static T Slide<T>(string name, GameObject parent) where T : TutorialSlide
		{
			T slide = Child(name, parent, typeof(T)).GetComponent<T>();
			Set(slide, "_tutorialSlideSprite", Art<Sprite>(name));
			return slide;
		}

		/// <summary>A trigger, active from the start, that spawns an effect named after it when it fires.</summary>
		private static T Cue<T>(string name, GameObject parent) where T : GenericTrigger
		{
			T trigger = Child(name + " Trigger", parent, typeof(T), typeof(EffectsSpawner)).GetComponent<T>();
			EffectsSpawner effects = trigger.GetComponent<EffectsSpawner>();
			Set(effects, "_visualEffectsPrefabs", new List<GameObject> { Prefab(name + " Effect", typeof(ParticleSystem)) });
			Set(trigger, "activeAtStart", true);
			Set(trigger, "OnTrigger", Calls(effects.SpawnEffects));
			return trigger;
		}

		/// <summary>The listeners the editor keeps on a UnityEvent.</summary>
		private static UnityEngine.Events.UnityEvent Calls(UnityAction call)
		{
			UnityEngine.Events.UnityEvent calls = new UnityEngine.Events.UnityEvent();
			calls.AddListener(call);
			return calls;
		}
	}
}
