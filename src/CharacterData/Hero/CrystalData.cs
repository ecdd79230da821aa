/*
 * Describes a hero's crystal paths. Each path has a crystal colour and an ordered list of
 * per-level stats, dice faces and abilities, all set in the inspector. Both types are embedded
 * inline in the owning asset and expose only read-only views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using SolroRel;
using UnityEngine;

namespace CharacterData.Hero
{
	[Serializable]
	public class CrystalLevelData : ICrystalLevelData
	{
		[SerializeField]
		private List<AbilityData> _abilities = new List<AbilityData>();

		[SerializeField]
		private int _armor;

		[SerializeField]
		private List<ActionDiceFace> _dieFaces = new List<ActionDiceFace>();

		[SerializeField]
		private int _health;

		/// <summary>
		/// The level number is stored in each entry rather than implied by its position in the
		/// list.
		/// </summary>
		[SerializeField]
		private int _level;

		[SerializeField]
		private int _movement;


		public ReadOnlyCollection<IAbilityData> Abilities
		{
			get { return _abilities.Cast<IAbilityData>().ToList().AsReadOnly(); }
		}

		public int Armor { get { return _armor; } }

		public ReadOnlyCollection<ActionDiceFace> DieFaces
		{
			get { return _dieFaces.AsReadOnly(); }
		}

		public int Health { get { return _health; } }
		public int Level { get { return _level; } }
		public int Movement { get { return _movement; } }
	}

	[Serializable]
	public class CrystalPathData : ICrystalPathData
	{
		[SerializeField]
		private CrystalColor _crystalColor;

		[SerializeField]
		private List<CrystalLevelData> _crystalLevelData = new List<CrystalLevelData>();


		public CrystalColor CrystalColor
		{
			get { return _crystalColor; }
		}

		public ReadOnlyCollection<ICrystalLevelData> CrystalLevelData
		{
			// Copies the entries into a new list on each read, as Abilities does, so they can be
			// presented under their interface type.
			get { return _crystalLevelData.Cast<ICrystalLevelData>().ToList().AsReadOnly(); }
		}
	}
}
