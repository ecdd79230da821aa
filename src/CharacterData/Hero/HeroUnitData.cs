/*
 * Holds the inspector-set data for a hero unit and reads it through IHeroData: identity and art
 * references, armour class and weapon type, AI, an NPC flag and its crystal paths. Unlike the
 * enemy and spawner data, it stores no flat health, armour or movement values; those live per
 * level inside each crystal path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolroRel;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Story;
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Hero
{
	/// <summary>
	/// A hero's stats, dice faces and abilities come from the levels of its crystal paths.
	/// </summary>
	public class HeroUnitData : Unit.UnitData, IHeroData
	{
		[SerializeField]
		private ActorData _actorData;

		[SerializeField]
		private ArmorClass _armorClass;

		[SerializeField]
		private ArtificialIntelligenceData _artificialIntelligenceData;

		[SerializeField]
		private Sprite _characterCardImage;

		[SerializeField]
		private Sprite _characterHeroSelectionImage;

		[SerializeField]
		private GameObject _characterPrefab;

		/// <summary>
		/// Each entry is one crystal path. The property below copies the list into a fresh
		/// interface-typed list on every read.
		/// </summary>
		[SerializeField]
		private List<CrystalPathData> _crystalPathStats = new List<CrystalPathData>();

		[SerializeField]
		private bool _isNpc;

		/// <summary>
		/// Initialised so that a new instance's Portraits is never null.
		/// </summary>
		[SerializeField]
		private CharacterPortraits _portraits = new CharacterPortraits();

		[SerializeField]
		private CrystalColor _usableCrystalColors;

		[SerializeField]
		private WeaponType _weaponType;


		/// <summary>
		/// ActorData is returned as its concrete type, while the AI data is exposed through its
		/// interface.
		/// </summary>
		public ActorData ActorData { get { return _actorData; } }
		public ArmorClass ArmorClass { get { return _armorClass; } }
		public IArtificialIntelligenceData ArtificialIntelligenceData { get { return _artificialIntelligenceData; } }
		public Sprite CharacterCardImage { get { return _characterCardImage; } }
		public Sprite CharacterHeroSelectionImage { get { return _characterHeroSelectionImage; } }
		public GameObject CharacterPrefab { get { return _characterPrefab; } }

		public ReadOnlyCollection<ICrystalPathData> CrystalPathStats
		{
			get { return _crystalPathStats.Cast<ICrystalPathData>().ToList().AsReadOnly(); }
		}

		public bool IsNpc { get { return _isNpc; } }

		public ICharacterPortraits Portraits { get { return _portraits; } }
		public CrystalColor UsableCrystalColors { get { return _usableCrystalColors; } }
		public WeaponType WeaponType { get { return _weaponType; } }
	}
}
