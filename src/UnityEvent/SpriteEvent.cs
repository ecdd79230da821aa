using System;
using UnityEngine.Events;

namespace UnityEvent
{
	/// <summary>
	/// Event class for Sprite (UnityEngine.Sprite)
	/// </summary>
	[Serializable]
	public class SpriteEvent : UnityEvent<UnityEngine.Sprite>
	{
	}
}
