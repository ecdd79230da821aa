// Stand-in for Unity's UnityEngine (engine host): makes a coroutine wait until the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
