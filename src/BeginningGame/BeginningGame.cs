using System.Collections.Generic;
using System.Collections.ObjectModel;
using DifficultySetting;
using LevelData;
using Loot.Consumables;
using SolroRel.Adventures;
using UnityEngine;

namespace BeginningGame
{
	/// <summary>
	/// Defines the data for starting a new story instance of the game.
	/// </summary>
	public class BeginningGame
		: ScriptableObject
	{
		/// <summary>
		/// Defaults to null; the asset must be set in the editor.
		/// </summary>
		[SerializeField]
		private LevelData.LevelData _beginningLevel = null;

		[SerializeField]
		private Difficulty _difficulty = null;

		[SerializeField]
		private List<ConsumableItemData> _consumables = new List<ConsumableItemData>();

		[SerializeField]
		private List<GameHeroData> _heroes = new List<GameHeroData>();


		public LevelData.LevelData BeginningLevel
		{
			get { return _beginningLevel; }
		}

		/// <summary>
		/// A read-only wrapper over the live list, so the entries cannot be replaced but the items
		/// themselves can still be changed.
		/// </summary>
		public ReadOnlyCollection<ConsumableItemData> Consumables
		{
			get { return _consumables.AsReadOnly(); }
		}

		public Difficulty Difficulty
		{
			get { return _difficulty; }
		}

		public ReadOnlyCollection<GameHeroData> Heroes
		{
			get { return _heroes.AsReadOnly(); }
		}


		/// <summary>
		/// Gets a start game data file for a story instance of the game.
		/// </summary>
		public static BeginningGame StartGameData
		{
			// Loads the asset named "Beginning Game" from a Resources folder on each call; returns
			// null when it is missing.
			get { return Resources.Load<BeginningGame>("Beginning Game"); }
		}
	}
}
