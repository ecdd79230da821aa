/*
 * Checks the shipped assets loaded through Resources and the registries. Copy is shown to give a
 * component its own effect lists, while an ability copy shares its component objects. Assets made
 * empty by CreateInstance copy with empty lists. The unit registries look up by identifier string
 * or by summary, and the difficulty, glossary and starting-game data load with the counts the
 * shipped files hold.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Ability;
using CharacterData.AbilityComponent;
using CharacterData.Effects;
using DifficultySetting;
using Glossary;
using Loot.Armor;
using SolroRel;
using Unit.Registry;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataAssetTests
	{
		[Fact]
		public void AbilityComponentCopyHasItsOwnLists()
		{
			AbilityComponentData component = Resources.Load<AbilityComponentData>("Abilities/Components/Strike");
			// The count is taken before the copy is changed, so the last assert can show that
			// adding to the copy's list leaves the source's list as it was.
			int targetEffects = component.StatusEffectsTarget.Count;

			// Copy returns a base type, so the result is cast back.
			AbilityComponentData copy = (AbilityComponentData)component.Copy();
			copy.StatusEffectsTarget.Add(new StatusEffectData());

			Assert.Equal(component.Name, copy.Name);
			Assert.Equal(component.Power, copy.Power);
			Assert.Equal(targetEffects, component.StatusEffectsTarget.Count);
		}

		[Fact]
		public void AbilityCopySharesComponentsAndCastsOnlyOnItsFace()
		{
			AbilityData ability = Resources.Load<AbilityData>("Abilities/Strike");
			AbilityData copy = (AbilityData)ability.Copy();

			Assert.Equal(ability.Name, copy.Name);
			// Assert.Same shows that the copy's component list holds the very same component
			// objects.
			Assert.Same(ability.AbilityComponents[0], copy.AbilityComponents[0]);
			Assert.True(copy.IsCastable(ability.CastingRequirement));
			// This picks a face other than the requirement: Skull, or RedSpecial when the
			// requirement itself is Skull.
			Assert.False(copy.IsCastable(ability.CastingRequirement == ActionDiceFace.Skull ? ActionDiceFace.RedSpecial : ActionDiceFace.Skull));
		}

		[Fact]
		public void NewAssetsCopyWithEmptyLists()
		{
			// Assert.Empty fails on null, so each copy of a bare instance must carry an empty
			// list, not a missing one.
			Assert.Empty(((AbilityComponentData)ScriptableObject.CreateInstance<AbilityComponentData>().Copy()).PhysicalEffects);
			Assert.Empty(((AbilityData)ScriptableObject.CreateInstance<AbilityData>().Copy()).AbilityComponents);
			Assert.Empty(((ArmorItemData)ScriptableObject.CreateInstance<ArmorItemData>().Copy()).DieFaces);
		}

		[Fact]
		public void UnitRegistriesLoadSummariesAndDataByIdentifier()
		{
			var heroes = HeroUnitAssetRegistry.Instance;
			Assert.Contains(heroes.UnitSummaries, s => s.Identifier == "hero-knight");
			Assert.Equal("hero-knight", heroes.GetUnitData("hero-knight").Identifier);
			// The same unit is also reached through the summary overload.
			Assert.Equal("hero-knight", heroes.GetUnitData(heroes.UnitSummaries.First(s => s.Identifier == "hero-knight")).Identifier);
			Assert.NotEmpty(EnemyUnitAssetRegistry.Instance.UnitSummaries);
			Assert.NotNull(SpawnerUnitAssetRegistry.Instance.GetUnitData(SpawnerUnitAssetRegistry.Instance.UnitSummaries[0]));
			// An unknown identifier throws KeyNotFoundException instead of returning null.
			Assert.Throws<KeyNotFoundException>(() => heroes.GetUnitData("hero-nobody"));
		}

		[Fact]
		public void DifficultiesAndGlossaryLoadFromTheShippedData()
		{
			Assert.Contains(DifficultySettingsRegistry.Instance.Difficulties, d => d.Name == "Normal");
			Assert.Single(GlossaryData.GetAllGlossaryAssets());
		}

		[Fact]
		public void BeginningGameLoadsLevelDifficultyConsumablesAndHeroes()
		{
			BeginningGame.BeginningGame start = BeginningGame.BeginningGame.StartGameData;

			// These counts match the shipped starting data, so they must change along with it.
			Assert.Equal(2, start.BeginningLevel.LevelTileData.Count);
			Assert.Equal("Normal", start.Difficulty.Name);
			Assert.Equal(3, start.Consumables.Count);
			Assert.Equal(3, start.Heroes.Count);
		}
	}
}
