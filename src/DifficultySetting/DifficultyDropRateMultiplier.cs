using Loot;
using UnityEngine;

namespace DifficultySetting
{
	/// <summary>
	/// Defines how loot drop rates are determined in <see cref="Difficulty"/>.
	/// </summary>
	[System.Serializable]
	public class DifficultyDropRateMultiplier
	{
		/// <summary>
		/// A new instance in the editor defaults to a multiplier of 0, while the constructor
		/// defaults to 1.
		/// </summary>
		[SerializeField]
		private float _multiplier = 0;

		[SerializeField]
		private LootRarity _rarity = 0;


		/// <summary>
		/// Crates a new instance of <see cref="DifficultyDropRateMultiplier"/>.
		/// </summary>
		/// <param name="rarity">The loot rarity for the multiplier.</param>
		/// <param name="multiplier">The amount to multiply to get the item to drop at the rarity.</param>
		public DifficultyDropRateMultiplier(LootRarity rarity, float multiplier = 1)
		{
			_rarity = rarity;
			_multiplier = multiplier;
		}


		public float Multiplier
		{
			get { return _multiplier; }
			set { _multiplier = value; }
		}

		/// <summary>
		/// Looked up by Difficulty.RarityMultiplier to choose this multiplier.
		/// </summary>
		public LootRarity Rarity
		{
			get { return _rarity; }
			set { _rarity = value; }
		}
	}
}
