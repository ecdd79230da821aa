using System;
using CharacterData.Hero;
using SolroRel.ItemSystems.Equipment;
using UnityEngine;

namespace SolroRel.Adventures
{
	/// <summary>
	/// A hero of the party as it goes from tile to tile: which hero, its weapon, and the health it
	/// enters the next encounter with.
	/// </summary>
	[Serializable]
	public class GameHeroData
	{
		[SerializeField]
		private HeroSummaryData _heroSummaryData;

		[SerializeField]
		private int _spawnHealth;

		[SerializeField]
		private WeaponItemData _weaponItemData;


		public HeroSummaryData HeroSummaryData { get { return _heroSummaryData; } }

		/// <summary>
		/// 0 or less spawns the hero at full health.
		/// </summary>
		public int SpawnHealth { get { return _spawnHealth; } }

		public WeaponItemData WeaponItemData { get { return _weaponItemData; } }

		public void SetSpawnHealthAmount(int spawnHealth)
		{
			_spawnHealth = spawnHealth;
		}
	}
}
