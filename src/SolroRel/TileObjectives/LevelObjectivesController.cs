using System.Linq;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.TileObjectives
{
	/// <summary>
	/// The objective of the encounter: on a tile that starts with Consul units or spawners, the heroes
	/// must defeat all of them. A tile without them has no objective to meet.
	/// </summary>
	public static class LevelObjectivesController
	{
		private static bool _defeatTheConsul;

		public static bool ObjectivesComplete
		{
			get { return _defeatTheConsul && !ConsulRemains; }
		}

		/// <summary>
		/// What the heroes must do on this tile; null when it has no objective.
		/// </summary>
		public static string Objective
		{
			get { return _defeatTheConsul ? "Defeat every Consul unit and spawner." : null; }
		}

		private static bool ConsulRemains
		{
			get
			{
				return UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).Any(unit => unit.IsValidTarget)
					|| SpawnPointController.Instance.GetAllSpawnPoints().Any(spawnPoint => spawnPoint.IsValidTarget && spawnPoint.Allegiance == Allegiance.Consul);
			}
		}

		/// <summary>
		/// Called once the encounter's units and spawners are on the board.
		/// </summary>
		public static void SetupQuests()
		{
			_defeatTheConsul = ConsulRemains;

			if (_defeatTheConsul)
				Debug.Log("<color=yellow>Objective: defeat every Consul unit and spawner.</color>");
		}
	}
}
