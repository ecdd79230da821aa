/*
 * Holds one ability's editable definition as an asset: its components, the die face needed to cast
 * it, its trigger type and its display fields. The interface view of the components and Copy each
 * build fresh lists from the stored one, and IsCastable compares a rolled face with the stored
 * requirement.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.AbilityComponent;
using EditorData;
using SolroRel;
using UnityEngine;
using SolroRel.Abilities;

namespace CharacterData.Ability
{
	[System.Serializable]
	public class AbilityData :
		ScriptableObject, IAbilityData, IDataItem
	{
		[SerializeField]
		private List<AbilityComponentData> _abilityComponents = null;

		[SerializeField]
		private ActionDiceFace _castingRequirement;

		[SerializeField, TextArea]
		private string _description;

		[SerializeField]
		private Sprite _icon = null;

		[SerializeField]
		private string _name;

		[SerializeField]
		private AbilityTriggerType _triggerType;


		/// <summary>
		/// Builds a new list on every read and wraps it read-only, so callers using the interface
		/// see the components as IAbilityComponentData and cannot change the stored list.
		/// </summary>
		ReadOnlyCollection<IAbilityComponentData> IAbilityData.AbilityComponents
		{
			get
			{
				List<IAbilityComponentData> abilityComponents = new List<IAbilityComponentData>();

				for (int i = 0; i < _abilityComponents.Count; i++)
				{
					abilityComponents.Add(_abilityComponents[i]);
				}

				return abilityComponents.AsReadOnly();
			}
		}

		public List<AbilityComponentData> AbilityComponents
		{
			get { return _abilityComponents ?? ( _abilityComponents = new List<AbilityComponentData>() ); }
		}

		public ActionDiceFace CastingRequirement
		{
			get { return _castingRequirement; }
			set { _castingRequirement = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public Sprite Icon
		{
			get { return _icon; }
			set { _icon = value; }
		}

		public string Name
		{
			// A null or empty stored name reads as "Unnamed Ability"; the setter and Copy keep the
			// raw value, so the fallback is never written back.
			get { return string.IsNullOrEmpty(_name) ? "Unnamed Ability" : _name; }
			set { _name = value; }
		}

		public AbilityTriggerType TriggerType
		{
			get { return _triggerType; }
			set { _triggerType = value; }
		}


		public IDataItem Copy()
		{
			AbilityData newAbilityData = CreateInstance<AbilityData>();

			// The copy gets its own list, so adding or removing components on it leaves this
			// ability's list unchanged.
			newAbilityData._abilityComponents = new List<AbilityComponentData>(AbilityComponents);
			newAbilityData._castingRequirement = _castingRequirement;
			newAbilityData._description = _description;
			newAbilityData._icon = _icon;
			newAbilityData._name = _name;
			newAbilityData._triggerType = _triggerType;

			return newAbilityData;
		}

		public bool IsCastable(ActionDiceFace dieFace)
		{
			// Casting needs an exact match with the single required face; no other face counts.
			return _castingRequirement == dieFace;
		}
	}
}
