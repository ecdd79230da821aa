using CharacterData.Enemy;
using UnityEngine;

namespace CharacterData.Effects
{
	/// <summary>
	/// Defines spawn effect data to handle spawning a new enemy.
	/// </summary>
	[System.Serializable]
	public struct SpawnEffectData
	{
		/// <summary>
		/// The enemy that this effect spawns.
		/// </summary>
		[SerializeField]
		private EnemySummaryData _monsterSummaryData;


		/// <summary>
		/// Creates a new instance of the <see cref="SpawnEffectData"/>.
		/// </summary>
		/// <param name="monsterSummaryData">The monster to spawn.</param>
		public SpawnEffectData(EnemySummaryData monsterSummaryData)
		{
			_monsterSummaryData = monsterSummaryData;
		}


		/// <summary>
		/// The struct is copied by value, but the summary data it holds is not copied.
		/// </summary>
		public EnemySummaryData MonsterSummaryData
		{
			get { return _monsterSummaryData; }
			set { _monsterSummaryData = value; }
		}
	}
}
