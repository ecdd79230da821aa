// Stand-in for Unity's UnityEngine (engine host): what a physics ray hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}
}
