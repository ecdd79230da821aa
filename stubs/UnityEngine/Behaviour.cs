// Stand-in for Unity's UnityEngine (engine host): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				Refresh();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && gameObject.Live; }
		}
	}
}
