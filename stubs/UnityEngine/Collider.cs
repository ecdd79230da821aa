// Stand-in for Unity's UnityEngine (engine host): a physics shape (none exist in this game).
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
