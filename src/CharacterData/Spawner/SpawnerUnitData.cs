/*
 * Holds the inspector-set data for a spawner unit and reads it through ISpawnerUnitData. This
 * covers its combat stats and art, the embedded enemy table it draws from, and its power and
 * darkness meter settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolroRel;
using UnityEngine;

namespace CharacterData.Spawner
{
	public class SpawnerUnitData : Unit.UnitData, ISpawnerUnitData
	{
		[SerializeField]
		private int _armor;

		[SerializeField]
		private Sprite _cardImage;

		[SerializeField]
		private Sprite _cardImageBackground;

		[SerializeField]
		private List<DarknessMeterAction> _darknessMeterActionsList = new List<DarknessMeterAction>();

		[SerializeField]
		private List<ActionDiceFace> _dieFaces = new List<ActionDiceFace>();

		/// <summary>
		/// Initialised so that EnemyTable is never null for a freshly made instance. The property
		/// exposes it only as IEnemyTable.
		/// </summary>
		[SerializeField]
		private EnemyTable _enemyTable = new EnemyTable();

		[SerializeField]
		private int _health;

		[SerializeField]
		private bool _isPreSpawner;

		[SerializeField]
		private CharacterPortraits _portraits = new CharacterPortraits();

		[SerializeField]
		private int _powerRate;

		[SerializeField]
		private GameObject _prefab;

		[SerializeField]
		private int _skullPowerRate;

		[SerializeField]
		private int _startingPower;


		public int Armor { get { return _armor; } }
		public Sprite CardImage { get { return _cardImage; } }
		public Sprite CardImageBackground { get { return _cardImageBackground; } }

		public ReadOnlyCollection<DarknessMeterAction> DarknessMeterActionsList
		{
			// A read-only wrapper over the stored list, made without copying.
			get { return _darknessMeterActionsList.AsReadOnly(); }
		}

		/// <summary>
		/// Returns the stored list itself rather than a read-only view, so changes made through it
		/// reach this object's data.
		/// </summary>
		public List<ActionDiceFace> DieFaces { get { return _dieFaces; } }
		public IEnemyTable EnemyTable { get { return _enemyTable; } }
		public int Health { get { return _health; } }
		public bool IsPreSpawner { get { return _isPreSpawner; } }
		public ICharacterPortraits Portraits { get { return _portraits; } }
		public int PowerRate { get { return _powerRate; } }
		public GameObject Prefab { get { return _prefab; } }
		public int SkullPowerRate { get { return _skullPowerRate; } }
		public int StartingPower { get { return _startingPower; } }
	}
}
