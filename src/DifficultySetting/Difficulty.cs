/*
 * Stores one difficulty setting as an asset: stat multipliers for players and enemies, a health
 * fraction restored after defeat, per-rarity loot multipliers and a dice-visibility flag.
 * CreateCopy builds a separate asset from another one, GetRecoveryHealth turns a defeated unit's
 * zero health into a recovered amount, and RarityMultiplier scales a loot value by the entry for
 * its rarity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Loot;
using UnityEngine;

namespace DifficultySetting
{
	/// <summary>
	/// Defines a difficulty setting.
	/// </summary>
	[Serializable]
	public class Difficulty
		: ScriptableObject
	{
		/// <summary>
		/// Fraction of maximum health given back on defeat; the Range attribute only limits the
		/// Inspector slider, so the setter below accepts any value.
		/// </summary>
		[SerializeField, Range(0f, 2.5f)]
		private float _deathRecoveryAmount = 0;

		[SerializeField]
		private string _displayName = string.Empty;

		[SerializeField, Range(0f, 2.5f)]
		private float _enemyArmorStatModifier;

		[SerializeField, Range(0f, 2.5f)]
		private float _enemyHealthStatModifier;

		[SerializeField, Range(0f, 2.5f)]
		private float _enemyMovementStatModifier;

		/// <summary>
		/// Looked up by rarity in RarityMultiplier; a rarity with no entry scales by 1, and when
		/// several entries share a rarity only the first counts.
		/// </summary>
		[SerializeField]
		private List<DifficultyDropRateMultiplier> _dropRateMultipliers = new List<DifficultyDropRateMultiplier>();

		[SerializeField]
		private string _name = string.Empty;

		[SerializeField, Range(0f, 2.5f)]
		private float _playerArmorStatModifier;

		[SerializeField, Range(0f, 2.5f)]
		private float _playerHealthStatModifier;

		[SerializeField, Range(0f, 2.5f)]
		private float _playerMovementStatModifier;

		[SerializeField]
		private bool _seeEnemyDiceAssignment;


		public float DeathRecoveryAmount
		{
			get { return _deathRecoveryAmount; }
			set { _deathRecoveryAmount = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		public List<DifficultyDropRateMultiplier> DropRateMultipliers
		{
			get { return _dropRateMultipliers; }
		}

		public float EnemyArmorStatModifier
		{
			get { return _enemyArmorStatModifier; }
			set { _enemyArmorStatModifier = value; }
		}

		public float EnemyHealthStatModifier
		{
			get { return _enemyHealthStatModifier; }
			set { _enemyHealthStatModifier = value; }
		}

		public float EnemyMovementStatModifier
		{
			get { return _enemyMovementStatModifier; }
			set { _enemyMovementStatModifier = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public float PlayerArmorStatModifier
		{
			get { return _playerArmorStatModifier; }
			set { _playerArmorStatModifier = value; }
		}

		public float PlayerHealthStatModifier
		{
			get { return _playerHealthStatModifier; }
			set { _playerHealthStatModifier = value; }
		}

		public float PlayerMovementStatModifier
		{
			get { return _playerMovementStatModifier; }
			set { _playerMovementStatModifier = value; }
		}

		public bool SeeEnemyDiceAssignment
		{
			get { return _seeEnemyDiceAssignment; }
			set { _seeEnemyDiceAssignment = value; }
		}


		public static Difficulty CreateCopy(Difficulty original)
		{
			if (original == null)
			{
				throw new ArgumentNullException("original", "Can't pass a null value to be copied.");
			}

			Difficulty newCopy = CreateInstance<Difficulty>();

			newCopy._deathRecoveryAmount = original._deathRecoveryAmount;
			newCopy._displayName = original._displayName;
			newCopy._enemyArmorStatModifier = original._enemyArmorStatModifier;
			newCopy._enemyHealthStatModifier = original._enemyHealthStatModifier;
			newCopy._enemyMovementStatModifier = original._enemyMovementStatModifier;
			newCopy._name = original._name;
			newCopy._playerArmorStatModifier = original._playerArmorStatModifier;
			newCopy._playerHealthStatModifier = original._playerHealthStatModifier;
			newCopy._playerMovementStatModifier = original._playerMovementStatModifier;
			newCopy._seeEnemyDiceAssignment = original._seeEnemyDiceAssignment;

			// The list is new, but its DifficultyDropRateMultiplier entries are the same objects,
			// so changing an entry's Multiplier through one asset also shows in the other.
			newCopy._dropRateMultipliers = new List<DifficultyDropRateMultiplier>(original._dropRateMultipliers);

			return newCopy;
		}

		/// <summary>
		/// Normalizes the value for the defeat healt amount.
		/// </summary>
		/// <param name="currentHealth">The current health of the unit.</param>
		/// <param name="maxHealth">The maximum health of the unit.</param>
		public void GetRecoveryHealth(ref int currentHealth, int maxHealth)
		{
			// Only a health of exactly zero is treated as defeat; any other value, including a
			// negative one, is left untouched.
			if (currentHealth != 0)
			{
				return;
			}

			// For example, maxHealth 40 with an amount of 0.25 gives 10; an amount of 0, or a
			// small maximum, rounds to 0 and is raised to 1 below, so the unit never recovers at
			// zero health.
			int recoveryAmount = Mathf.RoundToInt(maxHealth * _deathRecoveryAmount);

			currentHealth = recoveryAmount < 1 ? 1 : recoveryAmount;
		}

		/// <summary>
		/// Normalizes the value for the given rarity.
		/// </summary>
		/// <param name="value">The value to normalize for the rarity.</param>
		/// <param name="rarity">The rarity to normalize for.</param>
		public void RarityMultiplier(ref float value, LootRarity rarity)
		{
			// For example, a value of 0.5 with a matching entry whose multiplier is 2 becomes 1.0;
			// with no matching entry it stays 0.5.
			value *= _dropRateMultipliers.All(x => { return x.Rarity != rarity; } )
				? 1
				: _dropRateMultipliers.First(x => { return x.Rarity == rarity; } ).Multiplier;
		}
	}
}
