/*
 * Runtime ability contract whose components are reached by index through Get, GetFirst and Length,
 * plus name, display data, trigger and a castability check.
 */
using SolroRel;
using SolroRel.Abilities;
using UnityEngine;

namespace SolroRel.Abilities {
	public interface IAbility {
		string Name { get; }
		ActionDiceFace CastingRequirement { get; }
		AbilityTriggerType TriggerType { get; }
		int Length { get; }
		string Description { get; }
		Sprite Icon { get; }
		IAbilityComponent GetFirst();
		IAbilityComponent Get(int index);
		bool IsCastable(ActionDiceFace diceFace);
	}
}
