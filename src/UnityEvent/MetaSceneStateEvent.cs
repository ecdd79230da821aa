using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for meta scene state (ElteTor.Scene.MetaSceneState)
	/// </summary>
	[Serializable]
	public class MetaSceneStateEvent : UnityEvent<ElteTor.Scene.MetaSceneState>
	{
	}
}
