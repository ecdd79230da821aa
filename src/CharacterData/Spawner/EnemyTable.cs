/*
 * A named, categorised list of enemy summaries. It is embedded inline in spawner data and read
 * through IEnemyTable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.Enemy;
using UnityEngine;

namespace CharacterData.Spawner
{
	/// <summary>
	/// The enemies a spawner can bring into play.
	/// </summary>
	[Serializable]
	public class EnemyTable : IEnemyTable
	{
		[SerializeField]
		private EnemyTableCategory _category;

		[SerializeField]
		private List<EnemySummaryData> _enemies = new List<EnemySummaryData>();

		[SerializeField]
		private string _name;


		public EnemyTableCategory Category { get { return _category; } }

		public ReadOnlyCollection<EnemySummaryData> Enemies
		{
			// Wraps the stored list as read-only without copying it, keeping the concrete
			// EnemySummaryData element type.
			get { return _enemies.AsReadOnly(); }
		}

		public string Name { get { return _name; } }
	}
}
