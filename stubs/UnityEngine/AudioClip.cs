// Stand-in for Unity's UnityEngine (engine host): a sound asset; placeholders last one second.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; } = 1f;
	}
}
