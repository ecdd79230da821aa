/*
 * Defines one armor item asset with an armor class, granted abilities and die faces on top of the
 * shared loot fields. The interface members expose read-only views of those lists, and Copy builds
 * a new asset with its own lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using Loot;
using SolroRel;
using UnityEngine;
using Assets._SDT_Assets.Data_Entry_Storage.Items;

namespace Loot.Armor
{
	[System.Serializable]
	public class ArmorItemData
		: LootItemData, EditorData.IDataItem, ILootAbilities, ILootDieFaces, ILootRegistryItem
	{
		[SerializeField]
		private List<AbilityData> _abilities = null;

		[SerializeField]
		private SolroRel.Units.ArmorClass _armorClass;

		[SerializeField]
		private List<ActionDiceFace> _dieFaces = null;


		ReadOnlyCollection<IAbilityData> ILootAbilities.Abilities
		{
			// Casts each ability to IAbilityData into a new list on every read, so the returned
			// view is a snapshot of the current abilities.
			get { return _abilities.Cast<IAbilityData>().ToList().AsReadOnly(); }
		}

		ReadOnlyCollection<ActionDiceFace> ILootDieFaces.DieFaces
		{
			get { return _dieFaces.AsReadOnly(); }
		}


		public List<AbilityData> Abilities
		{
			get { return _abilities ?? ( _abilities = new List<AbilityData>() ); }
		}

		public SolroRel.Units.ArmorClass Class
		{
			get { return _armorClass; }
			set { _armorClass = value; }
		}

		public List<ActionDiceFace> DieFaces
		{
			get { return _dieFaces ?? ( _dieFaces = new List<ActionDiceFace>() ); }
		}

		public override ItemType ItemType
		{
			// The getter always reports Armor; the setter only writes the inherited field, which
			// this getter does not read.
			get { return ItemType.Armor; }
			set { _itemType = value; }
		}


		public EditorData.IDataItem Copy()
		{
			ArmorItemData newArmorData = CreateInstance<ArmorItemData>();

			//  Unit
			newArmorData._name = _name;
			newArmorData._armorClass = _armorClass;
			// New lists, so adding or removing abilities or faces on the copy leaves this item's
			// lists unchanged.
			newArmorData._abilities = new List<AbilityData>(Abilities);
			newArmorData._dieFaces = new List<ActionDiceFace>(DieFaces);
			newArmorData._armorModification = _armorModification;
			newArmorData._movementModification = _movementModification;

			//  LootItem
			newArmorData._level = _level;
			newArmorData._description = _description;
			newArmorData._image = _image;

			return newArmorData;
		}
	}
}
