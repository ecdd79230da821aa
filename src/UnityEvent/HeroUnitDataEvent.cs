using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for hero unit data (CharacterData.Hero.HeroUnitData)
	/// </summary>
	[Serializable]
	public class HeroUnitDataEvent : UnityEvent<CharacterData.Hero.HeroUnitData>
	{
	}
}
