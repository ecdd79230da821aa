using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for level location (LevelData.LevelLocation)
	/// </summary>
	[Serializable]
	public class LevelLocationEvent : UnityEvent<LevelData.LevelLocation>
	{
	}
}
