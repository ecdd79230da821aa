/*
 * Abstract ScriptableObject base for loot item assets, holding the inspector-set fields that ILoot
 * exposes. Subclasses supply ItemType, and Type forwards to it.
 */
using UnityEngine;

namespace Loot
{
	/// <summary>
	/// Fields shared by every loot item asset.
	/// </summary>
	public abstract class LootItemData
		: ScriptableObject, ILoot
	{
		[SerializeField]
		protected int _armorModification = 0;

		[SerializeField]
		protected string _description = string.Empty;

		[SerializeField]
		protected int _healthModification = 0;

		[SerializeField]
		protected Sprite _image = null;

		[SerializeField]
		protected ItemType _itemType;

		[SerializeField]
		protected int _level = 0;

		[SerializeField]
		protected int _movementModification = 0;

		[SerializeField]
		protected string _name = string.Empty;

		/// <summary>
		/// 0 is no rarity, which Rarity reports as null.
		/// </summary>
		[SerializeField]
		protected LootRarity _rarity = 0;

		[SerializeField]
		protected string _uniqueIdentifier = string.Empty;


		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public Sprite Image
		{
			get { return _image; }
			set { _image = value; }
		}

		/// <summary>
		/// Abstract so that each subclass decides how the item type is read and written.
		/// </summary>
		public abstract ItemType ItemType
		{
			get;
			set;
		}

		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public LootRarity? Rarity
		{
			// Maps the stored 0 to null and back. Setting null stores 0 and reads back as null,
			// and setting 0 also reads back as null.
			get { return _rarity == 0 ? (LootRarity?)null : _rarity; }
			set { _rarity = value ?? 0; }
		}

		public ItemType Type
		{
			get { return ItemType; }
		}

		public string UniqueIdentifier
		{
			get { return _uniqueIdentifier; }
			set { _uniqueIdentifier = value; }
		}
	}
}
