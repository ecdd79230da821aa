/*
 * Holds the serialized setup of a tile's encounter: enemy and spawner placements, each with an
 * allegiance and a grid point, plus the hero tokens. The lists are handed out read-only, while the
 * hero token array is returned as the stored array itself, so writes to its elements change the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.Enemy;
using CharacterData.Spawner;
using SolroRel.HeroFormation;
using UnityEngine;

namespace SolroRel.DungeonSystem.TileSetup
{
	/// <summary>
	/// The units a tile starts with: the squares the heroes may start on, and the enemies and
	/// spawners placed on it.
	/// </summary>
	[Serializable]
	public class EncounterData
	{
		[SerializeField]
		private List<EnemyPlacement> _enemies = new List<EnemyPlacement>();

		[SerializeField]
		private HeroToken[] _heroTokens = new HeroToken[0];

		[SerializeField]
		private List<SpawnerPlacement> _spawners = new List<SpawnerPlacement>();


		/// <summary>
		/// AsReadOnly wraps the list without copying it, so the view follows later changes to the
		/// list, and each read makes a new wrapper.
		/// </summary>
		public ReadOnlyCollection<EnemyPlacement> Enemies { get { return _enemies.AsReadOnly(); } }
		public HeroToken[] HeroTokens { get { return _heroTokens; } }
		public ReadOnlyCollection<SpawnerPlacement> Spawners { get { return _spawners.AsReadOnly(); } }
	}

	[Serializable]
	public class EnemyPlacement
	{
		/// <summary>
		/// Consul unless a serialized value replaces it; spawner placements use the same default.
		/// </summary>
		[SerializeField]
		private Allegiance _allegiance = Allegiance.Consul;

		[SerializeField]
		private EnemySummaryData _enemy;

		[SerializeField]
		private GridPoint _gridPoint;


		public Allegiance Allegiance { get { return _allegiance; } }
		public EnemySummaryData Enemy { get { return _enemy; } }
		public GridPoint GridPoint { get { return _gridPoint; } }
	}

	[Serializable]
	public class SpawnerPlacement
	{
		[SerializeField]
		private Allegiance _allegiance = Allegiance.Consul;

		[SerializeField]
		private GridPoint _gridPoint;

		[SerializeField]
		private SpawnerSummaryData _spawner;


		public Allegiance Allegiance { get { return _allegiance; } }
		public GridPoint GridPoint { get { return _gridPoint; } }
		public SpawnerSummaryData Spawner { get { return _spawner; } }
	}
}
