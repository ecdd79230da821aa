/*
 * Holds the inspector-set data for one enemy unit and reads it through IEnemyUnitData: stats,
 * abilities, dice faces, AI, card art, portraits and prefab. Every list property hands out a
 * read-only view, so callers cannot add to or remove from the serialized lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using SolroRel;
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Enemy
{
	public class EnemyUnitData : Unit.UnitData, IEnemyUnitData
	{
		[SerializeField]
		private List<AbilityData> _abilities = new List<AbilityData>();

		[SerializeField]
		private int _armor;

		[SerializeField]
		private ArtificialIntelligenceData _artificialIntelligence;

		[SerializeField]
		private Sprite _characterCardBackgroundImage;

		[SerializeField]
		private Sprite _characterCardImage;

		[SerializeField]
		private List<ActionDiceFace> _dieFaces = new List<ActionDiceFace>();

		[SerializeField]
		private Faction _faction;

		[SerializeField]
		private int _health;

		[SerializeField]
		private int _level;

		[SerializeField]
		private int _movement;

		/// <summary>
		/// Initialised so that Portraits has an object to return even for a freshly constructed
		/// instance.
		/// </summary>
		[SerializeField]
		private CharacterPortraits _portraits = new CharacterPortraits();

		[SerializeField]
		private GameObject _prefab;

		[SerializeField]
		private UnitRank _rank;


		public ReadOnlyCollection<IAbilityData> Abilities
		{
			// Cast and ToList build a new list on every read, giving a snapshot typed as
			// IAbilityData. A List<AbilityData> cannot be wrapped directly as a
			// ReadOnlyCollection<IAbilityData>.
			get { return _abilities.Cast<IAbilityData>().ToList().AsReadOnly(); }
		}

		public int Armor { get { return _armor; } }
		public IArtificialIntelligenceData ArtificialIntelligence { get { return _artificialIntelligence; } }
		public Sprite CharacterCardBackgroundImage { get { return _characterCardBackgroundImage; } }
		public Sprite CharacterCardImage { get { return _characterCardImage; } }

		public ReadOnlyCollection<ActionDiceFace> DieFaces
		{
			// Unlike Abilities, this wraps the stored list without copying it, so later changes to
			// the list show through the view.
			get { return _dieFaces.AsReadOnly(); }
		}

		public Faction Faction { get { return _faction; } }
		public int Health { get { return _health; } }
		public int Level { get { return _level; } }
		public int Movement { get { return _movement; } }
		public ICharacterPortraits Portraits { get { return _portraits; } }
		public GameObject Prefab { get { return _prefab; } }
		public UnitRank Rank { get { return _rank; } }
	}
}
