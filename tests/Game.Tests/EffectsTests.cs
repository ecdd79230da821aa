using System.Collections.Generic;
using System.Linq;
using Audio;
using CharacterData.AbilityComponent;
using CharacterData.Enemy;
using Encounter;
using Host;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.GameStates;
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
		private static IEnumerable<AudioSource> Sources(string clip)
		{
			return Engine.SceneObjects().Select(go => go.GetComponent<AudioSource>()).Where(source => source != null && source.clip != null && source.clip.name == clip);
		}

		private static AudioSource OneShot(string clip)
		{
			return Sources(clip).FirstOrDefault();
		}

		private static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True(Vector3.Distance(expected, actual) < 0.01f, "Expected " + expected + ", was " + actual);
		}

		private static GameObject Find(string name)
		{
			return Engine.SceneObjects().FirstOrDefault(go => go.name == name);
		}

		private static IEnumerable<float> Sparks()
		{
			return Engine.SceneObjects().Where(go => go.name == "Sparks(Clone)").Select(go => go.transform.position.x);
		}

		private static AudioEvent Event(float volume, params string[] clips)
		{
			AudioEvent audioEvent = ScriptableObject.CreateInstance<AudioEvent>();
			GameScene.Set(audioEvent, "_clips", clips.Select(clip => new AudioClip { name = clip }).ToArray());
			GameScene.Set(audioEvent, "_volume", volume);
			return audioEvent;
		}

		/// <summary>A sound set whose every event plays one clip named after its field.</summary>
		private static T Sounds<T>(params string[] fields) where T : ScriptableObject
		{
			T sounds = ScriptableObject.CreateInstance<T>();
			foreach (string field in fields)
				GameScene.Set(sounds, field, Event(1f, field));
			return sounds;
		}

		private static GameObject Particles(string name)
		{
			GameObject prefab = new GameObject(name);
			Engine.MakePrefab(prefab);
			prefab.AddComponent<ParticleSystem>();
			return prefab;
		}

		private static AbilityEffectsData Effects(string name, float delayUntilCast, float delayUntilLand, bool projectile)
		{
			AbilityEffectsData effects = ScriptableObject.CreateInstance<AbilityEffectsData>();
			GameScene.Set(effects, "_castingParticleEffectPrefab", Particles(name + " Cast"));
			GameScene.Set(effects, "_landingParticleEffectPrefab", Particles(name + " Land"));
			if (projectile) {
				GameObject bolt = new GameObject(name + " Projectile");
				Engine.MakePrefab(bolt);
				GameScene.Set(effects, "_projectilePrefab", bolt);
			}
			foreach (string sound in new[] { "_onCastSoundEffect", "_onLandSoundEffect", "_hitWound", "_hitArmor", "_hitBlock" })
				GameScene.Set(effects, sound, new AudioClip { name = name + sound });
			GameScene.Set(effects, "_delayUntilCast", delayUntilCast);
			GameScene.Set(effects, "_delayUntilLand", delayUntilLand);
			return effects;
		}

		/// <summary>
		/// The first tile's scene waiting for the human heroes' formation: nothing on the board moves by itself.
		/// </summary>
		private static void LoadQuiet()
		{
			Scene.Load(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));
		}

		[Fact]
		public void AudioControllerPlaysSoundEffectsAndEventsAsOneShotsAndSourcesFadeIn()
		{
			LoadQuiet();
			AudioController audio = AudioController.Instance;
			Vector3 at = new Vector3(2f, 0f, 3f);

			AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction);
			Assert.True(OneShot("confirmAction").isPlaying);
			Near(audio.transform.position, OneShot("confirmAction").transform.position);
			AudioController.PlaySoundEffect(SoundEffectID.DrinkPotion, at, 0.2f);
			AudioController.PlaySoundEffect(new AudioClip { name = "Thud" }, at);
			Near(at, OneShot("Thud").transform.position);
			audio.PlayAudioEvent(Event(0.4f, "Growl"), 0.26f);
			int playing = Engine.SceneObjects().Count(go => go.name == "One Shot Audio");
			audio.PlayAudioEvent(Event(1f));
			Assert.Equal(playing, Engine.SceneObjects().Count(go => go.name == "One Shot Audio"));

			Assert.False(Scene.RunUntil(() => OneShot("drinkPotion") != null || OneShot("Growl") != null, 0.15f));
			Assert.True(Scene.RunUntil(() => OneShot("drinkPotion") != null && OneShot("Growl") != null, 0.15f));
			Near(at, OneShot("drinkPotion").transform.position);
			Assert.Equal(0.4f, OneShot("Growl").volume);
			Assert.True(Scene.RunUntil(() => OneShot("confirmAction") == null && OneShot("Thud") == null, 1f));

			GameObject music = new GameObject("Music");
			AudioSource source = music.AddComponent<AudioSource>();
			GameScene.Set(music.AddComponent<AudioSourceFadeIn>(), "_maxAudioVolume", 0.8f);
			source.clip = new AudioClip { name = "Theme" };
			Assert.Equal(0f, source.volume);
			source.Play();
			Assert.False(Scene.RunUntil(() => source.volume > 0.45f, 0.5f));
			Assert.InRange(source.volume, 0.35f, 0.45f);
			Assert.True(Scene.RunUntil(() => source.volume == 0.8f, 1f));

			Engine.Reset();
			AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction);
			Assert.Empty(Engine.SceneObjects());
		}

		/// <summary>
		/// A goblin's model carries a character sound script and its Animator; the spider nest's model a
		/// spawner sound script.
		/// </summary>
		[Fact]
		public void UnitAndSpawnerEventsPlayTheirSounds()
		{
			LoadQuiet();
			UnitScript knight = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes)[0];
			UnitScript goblin = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).First(unit => unit.UniqueID == "enemy-goblin");
			SpawnPoint nest = SpawnPointController.Instance.GetAllSpawnPoints()[0];
			Animator animator = goblin.GetComponentInChildren<Animator>();
			CharacterSoundScript voice = animator.gameObject.AddComponent<CharacterSoundScript>();
			GameScene.Set(voice, "_characterSounds", Sounds<CharacterSounds>("_attack", "_damageLow", "_damageHigh", "_death", "_spawn", "_scared", "_bold"));
			voice.SetPlayOnSpawnSoundFlag(true);
			knight.GetComponentInChildren<Animator>().gameObject.AddComponent<CharacterSoundScript>();
			SpawnerSoundScript nestSounds = nest.GetComponentInChildren<Animator>().gameObject.AddComponent<SpawnerSoundScript>();
			GameScene.Set(nestSounds, "_spawnerSounds", Sounds<SpawnerSounds>("_damage", "_gainPower", "_death"));
			Engine.Step();
			Assert.NotNull(OneShot("_spawn"));
			Assert.Null(knight.GetComponentInChildren<CharacterSoundScript>());

			goblin.PickedUp(true);
			Assert.NotNull(OneShot("consulUnitSelected"));
			goblin.Dropped(false);

			goblin.PlayAbilityAnimation(goblin.StandardAttack.GetFirst());
			Assert.NotNull(OneShot("_attack"));
			goblin.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			nest.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			nest.GainPower();
			Assert.Null(OneShot("_damageLow"));
			Assert.True(Scene.RunUntil(() => OneShot("_damageLow") != null && OneShot("_damage") != null, 0.3f));
			Assert.Null(OneShot("_gainPower"));
			Assert.True(Scene.RunUntil(() => OneShot("_gainPower") != null, 0.1f));
			goblin.ResolveDirectCombatAction(knight, new DirectActionData("Test", -1, 0, 0));
			Assert.True(Scene.RunUntil(() => OneShot("_damageHigh") != null, 0.3f));

			Assert.True(Scene.RunUntil(() => OneShot("_attack") == null && OneShot("_gainPower") == null, 1f));
			goblin.DirectHealthChange(-100);
			nest.DirectHealthChange(-100);
			CombatController.RunCombatQueue(null);
			Assert.Equal(2, Sources("_death").Count());
			goblin.UnitHasAttacked();
			nest.GainPower();
			Assert.False(Scene.RunUntil(() => OneShot("_attack") != null || OneShot("_gainPower") != null, 0.5f));
		}

		/// <summary>
		/// The mage's firebolt, given effects that cast after 0.2 s and land 0.5 s later, at a goblin.
		/// </summary>
		[Fact]
		public void AbilityEffectsCastFlyAndLandWhileTheAbilitysResolveWaitsForThem()
		{
			Engine.Reset();
			AbilityEffectsData effects = Effects("Firebolt", 0.2f, 0.5f, true);
			// Held, so the registries' unloading of unused assets keeps the edited asset.
			AbilityComponentData fireboltData = Resources.Load<AbilityComponentData>("Abilities/Components/Firebolt");
			GameScene.Set(fireboltData, "_abilityEffectsData", effects);
			Program.Start(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));
			System.GC.KeepAlive(fireboltData);
			UnitScript mage = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Single(unit => unit.UniqueID == "hero-mage");
			UnitScript goblin = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).First(unit => unit.UniqueID == "enemy-goblin");
			IAbilityComponent firebolt = mage.GetAbilities(AbilityTriggerType.OnCast).Single(ability => ability.Name == "Firebolt").GetFirst();
			int health = goblin.CurrentHealth, armor = goblin.CurrentArmor;
			Vector3 cast = mage.CurrentSquare.WorldPos + effects.CastingOffset, land = goblin.CurrentSquare.WorldPos + effects.LandingOffset;

			CombatController.AddAbilityAction(mage, firebolt, goblin.CurrentSquare, new List<GridPoint> { goblin.GridPoint });
			CombatController.RunCombatQueue(null);
			GameObject bolt = Find("Firebolt Projectile(Clone)");
			Near(cast, bolt.transform.position);
			Near(cast, Find("Firebolt Cast(Clone)").transform.position);
			Assert.False(Find("Firebolt Land(Clone)").activeSelf);
			Assert.True(Scene.RunUntil(() => OneShot("Firebolt_onCastSoundEffect") != null && Find("Firebolt Cast(Clone)").GetComponent<ParticleSystem>().particleCount > 0, 0.25f));
			Near(cast, OneShot("Firebolt_onCastSoundEffect").transform.position);
			Assert.True(Scene.RunUntil(() => Vector3.Distance(bolt.transform.position, cast) > 0.1f, 0.25f));
			Assert.True(Vector3.Distance(bolt.transform.position, land) > 0.1f);
			Assert.Equal(health, goblin.CurrentHealth);
			Assert.Equal(armor, goblin.CurrentArmor);

			Assert.True(Scene.RunUntil(() => Find("Firebolt Land(Clone)").activeSelf, 0.5f));
			Assert.Equal(health - 1, goblin.CurrentHealth);
			Assert.Equal(armor - 1, goblin.CurrentArmor);
			Near(land, OneShot("Firebolt_hitArmor").transform.position);
			Assert.False(bolt);
			Assert.Null(Object.FindObjectOfType<AbilityEffectsHandler>());
		}

		[Fact]
		public void BoardEffectsPlayWhereTheyHappenAndParticlesRemoveThemselves()
		{
			LoadQuiet();
			GameScene.Set(Object.FindObjectOfType<VFXController>(), "_spawnCloudBlackEffects", Effects("Cloud", 0f, 0.5f, false));
			SpawnPoint nest = SpawnPointController.Instance.GetAllSpawnPoints()[0];
			nest.GainPower();
			nest.SpawnUnit();
			UnitScript spawned = UnitController.GetUnits().Last();
			Near(nest.CurrentSquare.WorldPos + new Vector3(0f, 0.6f, 0f), Find("Cloud Cast(Clone)").transform.position);
			Near(spawned.CurrentSquare.WorldPos, Find("Cloud Land(Clone)").transform.position);
			Assert.True(Scene.RunUntil(() => Find("Cloud Land(Clone)").activeSelf, 0.55f));

			Vector3 at = new Vector3(1f, 0.1f, 2f);
			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, at, 0.5f);
			Assert.False(Scene.RunUntil(() => Find("Dropped Unit(Clone)") != null, 0.4f));
			Assert.True(Scene.RunUntil(() => Find("Dropped Unit(Clone)") != null, 0.15f));
			Near(at, Find("Dropped Unit(Clone)").transform.position);

			UnitScript spiderling = UnitController.Instance.SpawnEnemy(
				Resources.Load<EnemySummaryData>("Enemy Assets/Enemy Summaries/Spiderling (enemy-spiderling)"), Allegiance.Consul, DungeonController.GetSquareScript(new GridPoint(4, 4)));
			spiderling.SetScatterState(true);
			GameObject scatter = Find("Scatter(Clone)");
			Near(new Vector3(0f, 2.4f, 0f), scatter.transform.localPosition);
			Assert.Same(spiderling.transform, scatter.transform.parent.parent);
			spiderling.SetScatterState(false);
			Engine.Step();
			Assert.False(scatter);

			Vector3 grave = spiderling.CurrentSquare.WorldPos + new Vector3(0f, 0.5f, 0f);
			spiderling.DirectHealthChange(-100);
			CombatController.RunCombatQueue(null);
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
			Assert.False(Scene.RunUntil(() => Find("Burst(Clone)") == null, 1.8f));
			Assert.True(Scene.RunUntil(() => Find("Burst(Clone)") == null && !Find("Fade(Clone)").activeSelf && Find("Blast Holder") == null, 0.8f));
			Assert.NotNull(Find("Burst Holder"));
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
			GameScene.Set(spawner, "_delayBeforeSpawn", 0.5f);
			GameScene.Set(spawner, "_visualEffectsPrefabs", new List<GameObject> { Particles("Sparks") });
			GameScene.Set(spawner, "_spawnLocations", new List<Vector3> { new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) });
			GameScene.Set(spawner, "_spawnAudioEvent", Event(1f, "Crackle"));
			GameScene.Set(spawner, "_onComplete", onComplete);

			spawner.SpawnEffects();
			Assert.False(Scene.RunUntil(() => Sparks().Any(), 0.45f));
			Assert.True(Scene.RunUntil(() => Sparks().Any(), 0.1f));
			Assert.Equal(new[] { 1f }, Sparks());
			Assert.NotNull(OneShot("Crackle"));
			Assert.True(Scene.RunUntil(() => Sparks().Count() == 2, 0.3f));
			Assert.Equal(new[] { 1f, 2f }, Sparks());
			Assert.Equal(2, Sources("Crackle").Count());
			Assert.True(Scene.RunUntil(() => completed == 1, 0.75f));
			Assert.NotNull(host.GetComponent<SpawnedEffectsHandler>());
			Assert.True(Scene.RunUntil(() => !Sparks().Any() && host.GetComponent<SpawnedEffectsHandler>() == null, 2f));

			GameScene.Set(spawner, "_staggerEffects", false);
			GameScene.Set(spawner, "_cleanUpEffects", false);
			spawner.SpawnEffects();
			Assert.True(Scene.RunUntil(() => Sparks().Count() == 2, 0.55f));
			Assert.Single(Sources("Crackle"));
			Assert.True(Scene.RunUntil(() => completed == 2, 4f));
			Assert.False(Scene.RunUntil(() => Sparks().Count() != 2, 3f));
		}
	}
}
