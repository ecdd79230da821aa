/*
 * Defines a consumable loot item asset with a consumable type, a stack limit and a list of status
 * effects to apply. Copy builds a new asset whose status effects are separate objects, so the copy
 * can be edited on its own.
 */
using System.Collections.Generic;
using CharacterData.Effects;
using EditorData;
using SolroRel;
using UnityEngine;


namespace Loot.Consumables
{
	[System.Serializable]
	public class ConsumableItemData
		: LootItemData, IDataItem, ILootRegistryItem
	{
		[SerializeField]
		private ConsumableType _consumableType = ConsumableType.Assignment;

		[SerializeField]
		private int _stackLimit = 1;

		[SerializeField]
		private List<StatusEffectData> _statusEffectData = new List<StatusEffectData>();


		public ConsumableType ConsumableType
		{
			get { return _consumableType; }
			set { _consumableType = value; }
		}

		public override ItemType ItemType
		{
			get { return ItemType.Consumable; }
			set
			{
				// Any value other than Consumable is ignored, and the getter reports Consumable
				// either way.
				if (value != ItemType.Consumable)
				{
					return;
				}

				_itemType = value;
			}
		}

		public int StackLimit
		{
			get { return _stackLimit; }
			set { _stackLimit = value; }
		}

		public List<StatusEffectData> StatusEffectData
		{
			// A null list, such as one assigned through the setter, is replaced with an empty one
			// on the next read.
			get { return _statusEffectData ?? ( _statusEffectData = new List<StatusEffectData>() ); }
			set { _statusEffectData = value; }
		}


		public IDataItem Copy()
		{
			ConsumableItemData newConsumableItemData = CreateInstance<ConsumableItemData>();

			newConsumableItemData._name = _name;
			newConsumableItemData._description = _description;
			newConsumableItemData._image = _image;
			newConsumableItemData._consumableType = _consumableType;
			newConsumableItemData._stackLimit = _stackLimit;

			List<StatusEffectData> statusEffectData = new List<StatusEffectData>();

			foreach (StatusEffectData statusEffect in _statusEffectData)
			{
				// The copy constructor gives each effect its own object, so changing Power or
				// Duration on the copy does not touch the original.
				statusEffectData.Add(new StatusEffectData(statusEffect));
			}

			newConsumableItemData._statusEffectData = statusEffectData;

			return newConsumableItemData;
		}
	}
}
