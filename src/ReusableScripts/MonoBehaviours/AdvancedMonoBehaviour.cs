using UnityEngine;

namespace ReusableScripts.MonoBehaviours
{
	/// <summary>
	/// Subclasses initialise in AdvancedAwake, calling the base, instead of declaring Awake.
	/// </summary>
	public abstract class AdvancedMonoBehaviour
		: MonoBehaviour
	{
		private void Awake()
		{
			AdvancedAwake();
		}

		protected virtual void AdvancedAwake()
		{
		}
	}
}
