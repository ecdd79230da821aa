/*
 * Exercises the data rules that need no scene. Difficulty copying, recovery health after defeat
 * and drop-rate multipliers are covered. AreaEffectData bounds, pruning and deletion come next,
 * then AreaEffectPoint equality and distance. The last part covers PlayerSettings volumes, which
 * are scaled by the master volume and raise an event on every set.
 */
using System;
using CharacterData.AreaEffect;
using DifficultySetting;
using Loot;
using SolroRel;
using SolroRel.PlayerSettingsData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataRulesTests
	{
		[Fact]
		public void DifficultyCopyKeepsValuesAndSharesMultipliers()
		{
			Difficulty original = ScriptableObject.CreateInstance<Difficulty>();
			original.Name = "Hard";
			original.DeathRecoveryAmount = 0.5f;
			original.DropRateMultipliers.Add(new DifficultyDropRateMultiplier(LootRarity.Rare, 1.5f));

			// CreateCopy builds a new multiplier list but fills it with the same entry objects.
			Difficulty copy = Difficulty.CreateCopy(original);

			Assert.Equal("Hard", copy.Name);
			Assert.Equal(0.5f, copy.DeathRecoveryAmount);
			Assert.NotSame(original.DropRateMultipliers, copy.DropRateMultipliers);
			Assert.Same(original.DropRateMultipliers[0], copy.DropRateMultipliers[0]);
			Assert.Throws<ArgumentNullException>(() => Difficulty.CreateCopy(null));
		}

		[Fact]
		public void DefeatRecoveryHealthOnlyChangesZeroAndNeverGoesBelowOne()
		{
			Difficulty difficulty = ScriptableObject.CreateInstance<Difficulty>();
			difficulty.DeathRecoveryAmount = 0.5f;
			int health = 0;
			// 0.5 × 20 max health gives 10.
			difficulty.GetRecoveryHealth(ref health, 20);
			Assert.Equal(10, health);

			difficulty.DeathRecoveryAmount = 0f;
			health = 0;
			difficulty.GetRecoveryHealth(ref health, 20);
			// 0 × 20 gives 0, which is raised to the minimum of 1.
			Assert.Equal(1, health);

			health = -3;
			difficulty.GetRecoveryHealth(ref health, 20);
			// Only a health of exactly zero is recovered, so negative health is left as it is.
			Assert.Equal(-3, health);
		}

		[Fact]
		public void RarityMultiplierUsesFirstEntryForTheRarity()
		{
			Difficulty difficulty = ScriptableObject.CreateInstance<Difficulty>();
			difficulty.DropRateMultipliers.Add(new DifficultyDropRateMultiplier(LootRarity.Rare, 1.5f));
			// Rare has two entries, and only the first is used: 10 × 1.5 = 15, not 30 or 45.
			difficulty.DropRateMultipliers.Add(new DifficultyDropRateMultiplier(LootRarity.Rare, 3f));

			float rare = 10f;
			difficulty.RarityMultiplier(ref rare, LootRarity.Rare);
			float common = 10f;
			// A rarity with no entry leaves the value unchanged.
			difficulty.RarityMultiplier(ref common, LootRarity.Common);

			Assert.Equal(15f, rare);
			Assert.Equal(10f, common);
		}

		[Fact]
		public void AreaEffectRegistersDeletesAndPrunesOnResize()
		{
			AreaEffectData area = ScriptableObject.CreateInstance<AreaEffectData>();
			// A radius r gives a size of 2r + 1: width 5 from radius 2, height 3 from radius 1.
			area.SetWidthRadius(2);
			area.SetHeightRadius(1);
			area.RegisterTileData(new AreaEffectTileData(2, 1, 3));
			area.RegisterTileData(new AreaEffectTileData(0, 0, 1));

			Assert.Equal(5, area.Width);
			Assert.Equal(3, area.Height);
			// Tile offsets must lie within ±radius: x = 3 is past 2 and y = −2 is past −1.
			Assert.Throws<ArgumentOutOfRangeException>(() => area.RegisterTileData(new AreaEffectTileData(3, 0)));
			Assert.Throws<ArgumentOutOfRangeException>(() => area.RegisterTileData(new AreaEffectTileData(0, -2)));
			// A second tile at an occupied position throws, whatever the other values are.
			Assert.Throws<ArgumentException>(() => area.RegisterTileData(new AreaEffectTileData(0, 0)));

			// Shrinking the width radius to 1 removes the tile at x = 2, leaving only (0, 0).
			area.SetWidthRadius(1);
			Assert.Equal(1, area.NumberOfDamageableTiles);

			area.DeleteTileData(0, 0);
			Assert.Equal(0, area.NumberOfDamageableTiles);
			// Deleting a position that holds no tile throws.
			Assert.Throws<ArgumentException>(() => area.DeleteTileData(0, 0));
		}

		[Fact]
		public void AreaEffectPointComparesPositionOnlyAndMeasuresManhattanDistance()
		{
			// Equality compares only the first two values and ignores the third.
			Assert.True(new AreaEffectPoint(1, 2, 5) == new AreaEffectPoint(1, 2, 0));
			// |2| + |−3| = 5.
			Assert.Equal(5, AreaEffectPoint.Distance(AreaEffectPoint.Zero, new AreaEffectPoint(2, -3, 0)));
			// Equals with a non-point argument throws InvalidCastException rather than returning
			// false.
			Assert.Throws<InvalidCastException>(() => new AreaEffectPoint(0, 0, 0).Equals("point"));
		}

		[Fact]
		public void VolumesAreMixedWithMasterAndEverySetRaisesTheEvent()
		{
			int raised = 0;
			VolumeChanged handler = () => raised++;
			PlayerSettings.OnVolumeChanged += handler;
			try
			{
				PlayerSettings.MasterVolume = 0.5f;
				PlayerSettings.MusicVolume = 0.5f;
				PlayerSettings.SoundEffectsVolume = 0.5f;
				// Setting the same value again still raises the event, so four sets give four
				// events.
				PlayerSettings.SoundEffectsVolume = 0.5f;

				// The getters return the stored value scaled by master: 0.5 × 0.5 = 0.25.
				Assert.Equal(0.25f, PlayerSettings.MusicVolume);
				Assert.Equal(0.25f, PlayerSettings.SoundEffectsVolume);
				Assert.Equal(4, raised);
			}
			finally
			{
				// PlayerSettings is static and shared between tests, so the handler is removed and
				// fixed volumes are put back even when an assert fails.
				PlayerSettings.OnVolumeChanged -= handler;
				PlayerSettings.MasterVolume = 0.7f;
				PlayerSettings.MusicVolume = 0.5f;
				PlayerSettings.SoundEffectsVolume = 0.8f;
			}
		}
	}
}
