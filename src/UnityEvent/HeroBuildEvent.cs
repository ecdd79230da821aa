using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for hero build (ElteTor.MetaStateData.HeroBuild)
	/// </summary>
	[Serializable]
	public class HeroBuildEvent : UnityEvent<ElteTor.MetaStateData.HeroBuild>
	{
	}
}
