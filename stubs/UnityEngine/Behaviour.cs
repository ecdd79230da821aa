// Stand-in for Unity's UnityEngine (engine host): a component that tells whether it is active and enabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool isActiveAndEnabled
		{
			get { return gameObject.Live; }
		}
	}
}
