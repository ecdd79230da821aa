/*
 * Drives the first tile's scene in real frames through Scene and Engine and checks audio,
 * particles and timing. The helpers find scene objects by name or by clip name. A null from them
 * means an effect has not started yet or has already removed itself. Each test first waits for
 * hero formation setup, so that nothing moves by itself. It then times each effect with RunUntil
 * windows. A false result from RunUntil shows something did not happen within a window, and a true
 * result from the following window shows it happened inside it.
 */
using System.Collections.Generic;
using System.Linq;
using Audio;
using CharacterData.Enemy;
using Encounter;
using Host;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.GameStates;
using SolroRel.PlayerSettingsData;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Audio, visual effects and animation on the first tile's scene.
	/// </summary>
	public class EffectsTests
	{
		/// <summary>
		/// Matches sources by clip name, since the one-shot objects are found only through the clip
		/// they play.
		/// </summary>
		private static IEnumerable<AudioSource> Sources(string clip)
		{
			return Engine.SceneObjects().Select(go => go.GetComponent<AudioSource>()).Where(source => source != null && source.clip != null && source.clip.name == clip);
		}

		/// <summary>
		/// Returns null when no such source exists, which the tests read as "not yet playing" or
		/// "already finished".
		/// </summary>
		private static AudioSource OneShot(string clip)
		{
			return Sources(clip).FirstOrDefault();
		}

		/// <summary>
		/// Positions are compared within 0.01 units, so float drift in the world positions does not
		/// fail the check.
		/// </summary>
		private static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True(Vector3.Distance(expected, actual) < 0.01f, "Expected " + expected + ", was " + actual);
		}

		private static GameObject Find(string name)
		{
			return Engine.SceneObjects().FirstOrDefault(go => go.name == name);
		}

		/// <summary>
		/// Returns the x positions of spawned Sparks clones, so order and location can be checked
		/// together.
		/// </summary>
		private static IEnumerable<float> Sparks()
		{
			return Engine.SceneObjects().Where(go => go.name == "Sparks(Clone)").Select(go => go.transform.position.x);
		}

		/// <summary>
		/// The clips are bare AudioClips that carry only a name, which is enough for the name-based
		/// lookups.
		/// </summary>
		private static AudioEvent Event(float volume, params string[] clips)
		{
			AudioEvent audioEvent = ScriptableObject.CreateInstance<AudioEvent>();
			GameScene.Set(audioEvent, "_clips", clips.Select(clip => new AudioClip { name = clip }).ToArray());
			GameScene.Set(audioEvent, "_volume", volume);
			return audioEvent;
		}

		/// <summary>
		/// Builds a template object that holds a ParticleSystem, for Instantiate to copy.
		/// </summary>
		private static GameObject Particles(string name)
		{
			GameObject prefab = new GameObject(name);
			Engine.MakePrefab(prefab);
			prefab.AddComponent<ParticleSystem>();
			return prefab;
		}

		/// <summary>
		/// The first tile's scene waiting for the human heroes' formation: nothing on the board moves by itself.
		/// </summary>
		private static void LoadQuiet()
		{
			Scene.Load(true);
			// Waits up to 10 s for the state in which the humans place their heroes.
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));
		}

		[Fact]
		public void AudioControllerPlaysSoundEffectsAndEventsAsOneShotsAndSourcesFadeIn()
		{
			LoadQuiet();
			AudioController audio = AudioController.Instance;
			Vector3 at = new Vector3(2f, 0f, 3f);

			AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction);
			// A sound with no position plays at once, at the AudioController's own position.
			Assert.True(OneShot("confirmAction").isPlaying);
			Near(audio.transform.position, OneShot("confirmAction").transform.position);
			// A 0.2 s delay, so this sound appears only later.
			AudioController.PlaySoundEffect(SoundEffectID.DrinkPotion, at, 0.2f);
			AudioController.PlaySoundEffect(new AudioClip { name = "Thud" }, at);
			Near(at, OneShot("Thud").transform.position);
			audio.PlayAudioEvent(Event(0.4f, "Growl"), 0.26f);
			// Counts the one-shot objects, so the next line can show that an event with no clips
			// adds none.
			int playing = Engine.SceneObjects().Count(go => go.name == "One Shot Audio");
			audio.PlayAudioEvent(Event(1f));
			Assert.Equal(playing, Engine.SceneObjects().Count(go => go.name == "One Shot Audio"));

			// Delays of 0.2 s and 0.26 s: neither has started by 0.15 s, and both have by 0.3 s.
			Assert.False(Scene.RunUntil(() => OneShot("drinkPotion") != null || OneShot("Growl") != null, 0.15f));
			Assert.True(Scene.RunUntil(() => OneShot("drinkPotion") != null && OneShot("Growl") != null, 0.15f));
			Near(at, OneShot("drinkPotion").transform.position);
			// The event volume is scaled by the sound-effects volume.
			Assert.Equal(0.4f * PlayerSettings.SoundEffectsVolume, OneShot("Growl").volume);
			// Finished one-shots remove their own objects.
			Assert.True(Scene.RunUntil(() => OneShot("confirmAction") == null && OneShot("Thud") == null, 1f));

			GameObject music = new GameObject("Music");
			AudioSource source = music.AddComponent<AudioSource>();
			GameScene.Set(music.AddComponent<AudioSourceFadeIn>(), "_maxAudioVolume", 0.8f);
			source.clip = new AudioClip { name = "Theme" };
			// The fade-in component holds the source at 0 until playback.
			Assert.Equal(0f, source.volume);
			source.Play();
			Assert.False(Scene.RunUntil(() => source.volume > 0.45f, 0.5f));
			// About halfway to 0.8 after 0.5 s (for example 0.4), so the rise takes roughly a
			// second.
			Assert.InRange(source.volume, 0.35f, 0.45f);
			Assert.True(Scene.RunUntil(() => source.volume == 0.8f, 1f));

			// With the scene gone there is no AudioController, and playing a sound creates
			// nothing.
			Engine.Reset();
			AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction);
			Assert.Empty(Engine.SceneObjects());
		}

		/// <summary>
		/// The scene's unit and spawn point prefabs carry the shipped character and spawner sounds.
		/// </summary>
		[Fact]
		public void UnitAndSpawnerEventsPlayTheirSounds()
		{
			LoadQuiet();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0];
			UnitScript goblin = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).First(unit => unit.UniqueID == "enemy-goblin");
			SpawnPoint nest = SpawnPointController.Instance.GetAllSpawnPoints()[0];
			nest.GainPower();
			// The spawn sound comes one frame after SpawnUnit, not in the same frame.
			nest.SpawnUnit();
			Assert.Null(OneShot("Spawn"));
			Engine.Step();
			Assert.NotNull(OneShot("Spawn"));
			Assert.True(Scene.RunUntil(() => OneShot("Spawn") == null, 1.5f));

			goblin.PickedUp(true);
			Assert.NotNull(OneShot("consulUnitSelected"));
			// Picking up a consul unit plays its selection sound at once.
			goblin.Dropped(false);

			goblin.PlayAbilityAnimation(goblin.StandardAttack.GetFirst());
			Assert.NotNull(OneShot("Attack"));
			goblin.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			nest.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			nest.GainPower();
			// The hurt sounds start after a short delay, so none exists right after the two hits.
			Assert.Null(OneShot("Hurt"));
			Assert.True(Scene.RunUntil(() => Sources("Hurt").Count() == 2, 0.3f));
			Assert.Null(OneShot("Gain Power"));
			Assert.True(Scene.RunUntil(() => OneShot("Gain Power") != null, 0.1f));
			goblin.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			// A further hit on the goblin plays the heavier hurt sound.
			Assert.True(Scene.RunUntil(() => OneShot("Badly Hurt") != null, 0.3f));

			Assert.True(Scene.RunUntil(() => OneShot("Attack") == null && OneShot("Gain Power") == null, 1f));
			goblin.DirectHealthChange(-100);
			nest.DirectHealthChange(-100);
			// Running the queue resolves both deaths, so each plays its death sound.
			CombatController.RunCombatQueue(null);
			Assert.Equal(2, Sources("Death").Count());
			goblin.UnitHasAttacked();
			nest.GainPower();
			// Dead units play no attack or power sounds.
			Assert.False(Scene.RunUntil(() => OneShot("Attack") != null || OneShot("Gain Power") != null, 0.5f));
		}

		/// <summary>
		/// The mage's firebolt, whose shipped missile effects cast after 0.1 s and land 0.4 s later, at a goblin.
		/// </summary>
		[Fact]
		public void AbilityEffectsCastFlyAndLandWhileTheAbilitysResolveWaitsForThem()
		{
			LoadQuiet();
			UnitScript mage = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(unit => unit.UniqueID == "hero-mage");
			UnitScript goblin = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).First(unit => unit.UniqueID == "enemy-goblin");
			IAbilityComponent firebolt = mage.GetAbilities(AbilityTriggerType.OnCast).Single(ability => ability.Name == "Firebolt").GetFirst();
			int health = goblin.CurrentHealth, armor = goblin.CurrentArmor;
			// The expected points are each square's world position plus the offsets from the
			// ability's effects data.
			Vector3 cast = mage.CurrentSquare.WorldPos + firebolt.AbilityEffectsData.CastingOffset, land = goblin.CurrentSquare.WorldPos + firebolt.AbilityEffectsData.LandingOffset;

			CombatController.AddAbilityAction(mage, firebolt, goblin.CurrentSquare, new List<GridPoint> { goblin.GridPoint });
			// Running the queue creates the missile at the cast point at once, with its burst
			// inactive until landing.
			CombatController.RunCombatQueue(null);
			GameObject bolt = Find("Missile(Clone)");
			Near(cast, bolt.transform.position);
			Near(cast, Find("Launch Flash(Clone)").transform.position);
			Assert.False(Find("Missile Burst(Clone)").activeSelf);
			Assert.True(Scene.RunUntil(() => OneShot("Launch") != null && Find("Launch Flash(Clone)").GetComponent<ParticleSystem>().particleCount > 0, 0.15f));
			Near(cast, OneShot("Launch").transform.position);
			Assert.True(Scene.RunUntil(() => Vector3.Distance(bolt.transform.position, cast) > 0.1f, 0.25f));
			// Mid-flight the missile is between the two points, and the goblin is not yet damaged,
			// because resolution waits for the landing.
			Assert.True(Vector3.Distance(bolt.transform.position, land) > 0.1f);
			Assert.Equal(health, goblin.CurrentHealth);
			Assert.Equal(armor, goblin.CurrentArmor);

			Assert.True(Scene.RunUntil(() => Find("Missile Burst(Clone)").activeSelf, 0.5f));
			// The hit lands only when the burst activates, taking 1 from both health and armor.
			Assert.Equal(health - 1, goblin.CurrentHealth);
			Assert.Equal(armor - 1, goblin.CurrentArmor);
			Near(land, OneShot("Hit Armor").transform.position);
			Near(land, bolt.transform.position);
			// The effects handler removes itself once it is done.
			Assert.Null(Object.FindObjectOfType<AbilityEffectsHandler>());
		}

		[Fact]
		public void BoardEffectsPlayWhereTheyHappenAndParticlesRemoveThemselves()
		{
			LoadQuiet();
			SpawnPoint nest = SpawnPointController.Instance.GetAllSpawnPoints()[0];
			nest.GainPower();
			nest.SpawnUnit();
			UnitScript spawned = UnitController.GetUnits().Last();
			// The rising cloud sits 0.6 above the nest's square. The second cloud sits on the
			// spawned unit's square and activates within 0.55 s.
			Near(nest.CurrentSquare.WorldPos + new Vector3(0f, 0.6f, 0f), Find("Black Cloud Rise(Clone)").transform.position);
			Near(spawned.CurrentSquare.WorldPos, Find("Black Cloud(Clone)").transform.position);
			Assert.True(Scene.RunUntil(() => Find("Black Cloud(Clone)").activeSelf, 0.55f));

			Vector3 at = new Vector3(1f, 0.1f, 2f);
			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, at, 0.5f);
			// A 0.5 s delay: the object is missing at 0.4 s and present by 0.55 s.
			Assert.False(Scene.RunUntil(() => Find("Dropped Unit(Clone)") != null, 0.4f));
			Assert.True(Scene.RunUntil(() => Find("Dropped Unit(Clone)") != null, 0.15f));
			Near(at, Find("Dropped Unit(Clone)").transform.position);

			UnitScript spiderling = UnitController.Instance.SpawnEnemy(
				Resources.Load<EnemySummaryData>("Enemy Assets/Enemy Summaries/Spiderling (enemy-spiderling)"), Allegiance.Consul, DungeonController.GetSquareScript(new GridPoint(4, 4)));
			spiderling.SetScatterState(true);
			GameObject scatter = Find("Scatter(Clone)");
			// The scatter object hangs two levels below the unit, 2.4 units up.
			Near(new Vector3(0f, 2.4f, 0f), scatter.transform.localPosition);
			Assert.Same(spiderling.transform, scatter.transform.parent.parent);
			spiderling.SetScatterState(false);
			Engine.Step();
			// A destroyed Unity object compares as false, so one step after clearing the state the
			// object is gone.
			Assert.False(scatter);

			Vector3 grave = spiderling.CurrentSquare.WorldPos + new Vector3(0f, 0.5f, 0f);
			spiderling.DirectHealthChange(-100);
			CombatController.RunCombatQueue(null);
			// The soul appears 0.5 above the dead unit's square.
			Near(grave, Find("Soul(Clone)").transform.position);
			Assert.True(Scene.RunUntil(() => Find("Soul(Clone)") == null && Find("Dropped Unit(Clone)") == null, 2.6f));

			(string name, bool onlyDeactivate, bool destroyParent)[] settings = { ("Burst", false, false), ("Fade", true, false), ("Blast", false, true) };
			foreach (var setting in settings) {
				GameObject parent = new GameObject(setting.name + " Holder");
				GameObject burst = Particles(setting.name);
				AutoDestroyParticleSystem autoDestroy = burst.AddComponent<AutoDestroyParticleSystem>();
				GameScene.Set(autoDestroy, "onlyDeactivate", setting.onlyDeactivate);
				GameScene.Set(autoDestroy, "destroyParent", setting.destroyParent);
				Object.Instantiate(burst, Vector3.zero, Quaternion.identity).transform.SetParent(parent.transform);
			}
			// All three survive the first 1.8 s, then act within the next 0.8 s.
			Assert.False(Scene.RunUntil(() => Find("Burst(Clone)") == null, 1.8f));
			Assert.True(Scene.RunUntil(() => Find("Burst(Clone)") == null && !Find("Fade(Clone)").activeSelf && Find("Blast Holder") == null, 0.8f));
			// The parent stays when destroyParent is false.
			Assert.NotNull(Find("Burst Holder"));

			// A system that is still alive but has not begun to emit is kept.
			GameObject castPrefab = Particles("Cast");
			castPrefab.AddComponent<AutoDestroyParticleSystem>();
			ParticleSystem cast = Object.Instantiate(castPrefab).GetComponent<ParticleSystem>();
			// A stopped system that never emitted is not removed.
			cast.Stop();
			Assert.False(Scene.RunUntil(() => cast == null, 0.6f));
		}

		[Fact]
		public void EffectsSpawnersSpawnStaggeredEffectsWithSoundsCompleteAndCleanUp()
		{
			LoadQuiet();
			GameObject host = new GameObject("Effects Spawner");
			EffectsSpawner spawner = host.AddComponent<EffectsSpawner>();
			int completed = 0;
			var onComplete = new UnityEngine.Events.UnityEvent();
			onComplete.AddListener(() => completed++);
			// With a 0.5 s delay there are no sparks at 0.45 s, and the first appears by 0.55 s.
			GameScene.Set(spawner, "_delayBeforeSpawn", 0.5f);
			GameScene.Set(spawner, "_visualEffectsPrefabs", new List<GameObject> { Particles("Sparks") });
			GameScene.Set(spawner, "_spawnLocations", new List<Vector3> { new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) });
			GameScene.Set(spawner, "_spawnAudioEvent", Event(1f, "Crackle"));
			GameScene.Set(spawner, "_onComplete", onComplete);

			spawner.SpawnEffects();
			Assert.False(Scene.RunUntil(() => Sparks().Any(), 0.45f));
			Assert.True(Scene.RunUntil(() => Sparks().Any(), 0.1f));
			// Staggering spawns the first location (x = 1) alone, then x = 2, each with its own
			// sound.
			Assert.Equal(new[] { 1f }, Sparks());
			Assert.NotNull(OneShot("Crackle"));
			Assert.True(Scene.RunUntil(() => Sparks().Count() == 2, 0.3f));
			Assert.Equal(new[] { 1f, 2f }, Sparks());
			Assert.Equal(2, Sources("Crackle").Count());
			// Completion fires once. The handler added to the host then removes itself together
			// with the effects.
			Assert.True(Scene.RunUntil(() => completed == 1, 0.75f));
			Assert.NotNull(host.GetComponent<SpawnedEffectsHandler>());
			Assert.True(Scene.RunUntil(() => !Sparks().Any() && host.GetComponent<SpawnedEffectsHandler>() == null, 2f));

			GameScene.Set(spawner, "_staggerEffects", false);
			GameScene.Set(spawner, "_cleanUpEffects", false);
			// Without staggering, both spawn at once with a single sound. Without cleanup, they
			// stay afterwards.
			spawner.SpawnEffects();
			Assert.True(Scene.RunUntil(() => Sparks().Count() == 2, 0.55f));
			Assert.Single(Sources("Crackle"));
			Assert.True(Scene.RunUntil(() => completed == 2, 4f));
			Assert.False(Scene.RunUntil(() => Sparks().Count() != 2, 3f));

			// Staggered past the completion, with no cleanup, every location still gets its effect.
			GameScene.Set(spawner, "_staggerEffects", true);
			// Range(3, 5) gives x = 3 to 7: five new sparks plus the two kept ones make 7.
			GameScene.Set(spawner, "_spawnLocations", Enumerable.Range(3, 5).Select(x => new Vector3(x, 0f, 0f)).ToList());
			spawner.SpawnEffects();
			Assert.True(Scene.RunUntil(() => Sparks().Count() == 7, 2.5f));
		}
	}
}
