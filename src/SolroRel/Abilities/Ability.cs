using System.Linq;
using UnityEngine;
using SolroRel.Combat;
using CharacterData;
using CharacterData.Ability;
using SolroRel.Abilities;

namespace SolroRel.Abilities
{
	/// <summary>
	/// Class for storing a unit's ability.
	/// </summary>
	public class Ability : IAbility
	{
		//castingRequirement can be set to none(0) to enable the ability to be triggered at any time during combat the unit has action dice
		protected ActionDiceFace castingRequirement;
		protected AbilityTriggerType triggerType;
		protected Sprite abilityIcon;

		private string name = "Ability Name";
		/*
		 * an action is a set of squares, the targeted effect to apply on those squares
		 * for instance, a standard attack is 1 square target, that does 1 damage
		 *      a powerful attack could be 1 square target, that does 2 damage
		 *      an instant heal persona spell could be 1 square (self) that heals for 1.
		 *      a charge could be 2 squares (adjacent), both do one damage
		 *      whirlwind: 4 squares, no moving, all 1 damage
		 */
		protected AbilityComponent[] abilityComponents = new AbilityComponent[0];
		protected string description = "Description of the Ability";

		/// <summary>
		/// AbilityComponents should cover all the potential needs for an ability. Use castingRequirement 
		/// to activate an ability only on a certain junction. If you need additional effects, make another 
		/// AbilityAction.
		/// </summary>
		/// <param name="name">name of the ability (Morion's Blessing)</param>
		/// <param name="castingRequirement">action dice face needed to cast (One, Even, Any)</param>
		/// <param name="triggerType">Command/Attack/Turn Start</param>
		/// <param name="abilityComponents"></param>
		public Ability(string name, ActionDiceFace castingRequirement, AbilityTriggerType triggerType, AbilityComponent[] abilityComponents)
		{
			this.name = name;
			this.castingRequirement = castingRequirement;
			this.triggerType = triggerType;
			this.abilityComponents = abilityComponents;

			// Each component gets a back-reference to this ability before anything else reads
			// them. The array is kept by reference, not copied, so later changes to the caller's
			// array show up here.
			for (int i = 0; i < this.abilityComponents.Length; i++)
			{
				this.abilityComponents[i].SetParentAbility(this);
			}

			// The description is rebuilt from component names joined by commas with no space. For
			// example, "Strike" and "Push 1" give "Strike,Push 1".
			description = string.Empty;
			for (int i = 0; i < this.abilityComponents.Length; i++)
			{
				if (i > 0)
				{
					description = string.Format("{0},{1}", description, this.abilityComponents[i].ComponentName);
				}
				else
				{
					description = string.Format("{0}", this.abilityComponents[i].ComponentName);
				}
			}

			// Every component starts on the Attack animation. Call SetAnimationNameOnComponents
			// afterwards to use another.
			SetAnimationNameOnComponents(CharacterAnimationType.Attack);
		}

		
		/// <summary>
		/// Builds from data. Each component is parsed with this ability as its parent and its index
		/// in the list, so the order in the data is kept.
		/// </summary>
		public Ability(IAbilityData abilityData)
		{
			name = abilityData.Name;
			description = abilityData.Description;
			castingRequirement = abilityData.CastingRequirement;
			triggerType = abilityData.TriggerType;
			abilityIcon = abilityData.Icon;

			System.Collections.Generic.List<AbilityComponent> abilityComponentList = new System.Collections.Generic.List<AbilityComponent>();
			foreach (var ac in abilityData.AbilityComponents)
			{
				abilityComponentList.Add(AbilityComponent.Parse(ac, this, abilityComponentList.Count));
			}

			abilityComponents = abilityComponentList.ToArray();

			// When no icon is given, a required dice face shows that face's icon. Otherwise the
			// first component's attack type picks the icon.
			if (abilityIcon == null)
			{
				if (castingRequirement != ActionDiceFace.None)
					abilityIcon = SolroRel.UI.IconManager.GetSprite(castingRequirement);
				else
					abilityIcon = SolroRel.UI.IconManager.GetIconForAttackType(GetFirst().AttackType);
			}
		}

		public string Name { get { return name; } }
		public ActionDiceFace CastingRequirement { get { return castingRequirement; } }
		public AbilityTriggerType TriggerType { get { return triggerType; } }
		public int Length { get { return abilityComponents.Length; } }
		public string Description { get { return description; } }
		public Sprite Icon { get { return abilityIcon; } }

		public IAbilityComponent GetFirst()
		{
			return abilityComponents.FirstOrDefault();
		}

		/// <summary>
		/// An index outside 0..Length-1 returns null instead of throwing.
		/// </summary>
		public IAbilityComponent Get(int index)
		{
			if (index < 0 || index > abilityComponents.Length - 1)
			{
				return null;
			}

			return abilityComponents[index];
		}

		public void SetAnimationNameOnComponents(CharacterAnimationType animationType)
		{
			for (int i = 0; i < abilityComponents.Length; i++)
			{
				abilityComponents[i].SetAnimationType(animationType);
			}
		}

		/// <summary>
		/// None means no requirement, so the ability can be cast on any face. Any other
		/// requirement must match the face exactly.
		/// </summary>
		public bool IsCastable(ActionDiceFace diceFace)
		{
			return (CastingRequirement == ActionDiceFace.None
				|| CastingRequirement == diceFace);
		}


		/// <summary>
		/// Lets an Ability be tested as a bool. It is true for any non-null reference.
		/// </summary>
		public static implicit operator bool(Ability instance)
		{
			return (instance != null);
		}
	}
}
