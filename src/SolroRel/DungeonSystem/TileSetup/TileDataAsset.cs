using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.DungeonSystem.TileSetup
{
	/// <summary>
	/// One tile of a level: the scene it is played in, its grid and what starts on it.
	/// </summary>
	public class TileDataAsset : ScriptableObject
	{
		[SerializeField]
		private EncounterData _encounterData = new EncounterData();

		[SerializeField]
		private SquaresGridData _gridData = new SquaresGridData();

		[SerializeField]
		private string _sceneName;


		public EncounterData EncounterData { get { return _encounterData; } }
		public SquaresGridData GridData { get { return _gridData; } }
		public string SceneName { get { return _sceneName; } }
	}
}
