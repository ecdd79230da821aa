using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for level data (LevelData.LevelData)
	/// </summary>
	[Serializable]
	public class LevelDataEvent : UnityEvent<LevelData.LevelData>
	{
	}
}
