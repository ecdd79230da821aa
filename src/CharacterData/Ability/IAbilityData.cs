/*
 * Read-only contract for one ability's data: its ordered component list, the die face it needs to
 * be cast, display text and icon, its trigger type, and a castability test against a die face.
 */
using System.Collections.ObjectModel;
using CharacterData.Ability;
using CharacterData.AbilityComponent;
using SolroRel;
using SolroRel.Abilities;
using UnityEngine;

namespace CharacterData.Ability {
	public interface IAbilityData {
		ReadOnlyCollection<IAbilityComponentData> AbilityComponents { get; }
		ActionDiceFace CastingRequirement { get; }
		string Description { get; }
		Sprite Icon { get; }
		string Name { get; }
		AbilityTriggerType TriggerType { get; }
		bool IsCastable (ActionDiceFace dieFace);
	}
}
