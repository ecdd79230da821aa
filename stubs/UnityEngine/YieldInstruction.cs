// Stand-in for Unity's UnityEngine (engine host): the base of values a coroutine yields to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
