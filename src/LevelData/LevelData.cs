/*
 * A ScriptableObject asset describing one quest level, read through ILevelData. It holds the
 * level's location, tile assets, hero count limits, quest text and type, identifiers, and the
 * other levels listed as its unlock restrictions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolroRel.DungeonSystem.TileSetup;
using UnityEngine;

namespace LevelData
{
	/// <summary>
	/// A quest level: its tiles in the order they are played.
	/// </summary>
	public class LevelData : ScriptableObject, ILevelData
	{
		[SerializeField]
		private LevelLocation _levelLocation;

		[SerializeField]
		private List<TileDataAsset> _levelTileData = new List<TileDataAsset>();

		[SerializeField]
		private int _maximumHeroes;

		[SerializeField]
		private int _minimumHeroes;

		[SerializeField]
		private string _questName;

		/// <summary>
		/// TextArea makes the inspector show a multi-line box for the summary.
		/// </summary>
		[SerializeField, TextArea]
		private string _questSummary;

		[SerializeField]
		private QuestType _questType;

		[SerializeField]
		private string _referenceName;

		[SerializeField]
		private string _uniqueIdentifier;

		/// <summary>
		/// Refers to other LevelData assets. The property below exposes them as a read-only view,
		/// unlike LevelTileData.
		/// </summary>
		[SerializeField]
		private List<LevelData> _unlockRestrictions = new List<LevelData>();


		public LevelLocation LevelLocation { get { return _levelLocation; } }
		/// <summary>
		/// Returns the stored list itself, so changes made through it alter this asset's tiles and
		/// their order.
		/// </summary>
		public List<TileDataAsset> LevelTileData { get { return _levelTileData; } }
		public int MaximumHeroes { get { return _maximumHeroes; } }
		public int MinimumHeroes { get { return _minimumHeroes; } }
		public string QuestName { get { return _questName; } }
		public string QuestSummary { get { return _questSummary; } }
		public QuestType QuestType { get { return _questType; } }
		public string ReferenceName { get { return _referenceName; } }
		public string UniqueIdentifier { get { return _uniqueIdentifier; } }
		public ReadOnlyCollection<LevelData> UnlockRestrictions { get { return _unlockRestrictions.AsReadOnly(); } }
	}
}
