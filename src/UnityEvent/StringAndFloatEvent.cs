/*
 * UnityEvent carrying a string and a float to its listeners.
 */
using UnityEngine.Events;

namespace UnityEvent {
	public class StringAndFloatEvent : UnityEvent<string, float>
	{
	}
}
