using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for status effect (SolroRel.Abilities.StatusEffects.StatusEffect)
	/// </summary>
	[Serializable]
	public class StatusEffectEvent : UnityEvent<SolroRel.Abilities.StatusEffects.StatusEffect>
	{
	}
}
