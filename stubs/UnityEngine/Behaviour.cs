// Stand-in for Unity's UnityEngine (engine host): a component that can be enabled and disabled.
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
