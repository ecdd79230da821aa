/*
 * Defines one backpack item asset: a slot count and a tile health recovery amount alongside the
 * shared loot fields, with Copy producing a new asset that carries those values over.
 */
using UnityEngine;

namespace Loot.Backpack
{
	/// <summary>
	/// Defines a backpack item.
	/// </summary>
	public class BackpackItemData
		: LootItemData, EditorData.IDataItem, ILoot, ILootRegistryItem
	{
		/// <summary>
		/// The default of 1 applies to new assets; the setter accepts any value, including zero or
		/// a negative number.
		/// </summary>
		[SerializeField]
		private int _slotCount = 1;

		[SerializeField]
		private int _tileHealthRecovery = 0;


		public override ItemType ItemType
		{
			// Always reports Backpack, whatever the setter has stored in the field.
			get { return ItemType.Backpack; }
			set { _itemType = value; }
		}

		public int SlotCount
		{
			get { return _slotCount; }
			set { _slotCount = value; }
		}

		public int TileHealthRecovery
		{
			get { return _tileHealthRecovery; }
			set { _tileHealthRecovery = value; }
		}


		public EditorData.IDataItem Copy()
		{
			BackpackItemData newBackpackItem = CreateInstance<BackpackItemData>();

			// LootItem
			newBackpackItem._name = _name;
			newBackpackItem._description = _description;
			newBackpackItem._image = _image;

			// LootBackpack
			newBackpackItem._level = _level;
			newBackpackItem._armorModification = _armorModification;
			newBackpackItem._healthModification = _healthModification;
			newBackpackItem._movementModification = _movementModification;
			newBackpackItem._slotCount = _slotCount;
			newBackpackItem._tileHealthRecovery = _tileHealthRecovery;

			return newBackpackItem;
		}
	}
}
