using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for unit data (Unit.UnitData)
	/// </summary>
	[Serializable]
	public class UnitDataEvent : UnityEvent<Unit.UnitData>
	{
	}
}
