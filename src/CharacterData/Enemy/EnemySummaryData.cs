/*
 * Summary record for an enemy that adds a faction, level and rank, all set in the inspector, to
 * the shared summary fields.
 */
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Enemy
{
	public class EnemySummaryData : Unit.SummaryData, IEnemySummaryData
	{
		[SerializeField]
		private Faction _faction;

		[SerializeField]
		private int _level;

		[SerializeField]
		private UnitRank _rank;


		public Faction Faction { get { return _faction; } }
		public int Level { get { return _level; } }
		public UnitRank Rank { get { return _rank; } }
	}
}
