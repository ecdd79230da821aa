using UnityEngine;

namespace ReusableScripts.MonoBehaviours
{
	/// <summary>
	/// The one T in the scene; it registers itself when it awakes.
	/// </summary>
	public abstract class SingletonMonoBehaviour<T>
		: AdvancedMonoBehaviour
		where T : MonoBehaviour
	{
		protected static T _instance = null;


		public static T Instance
		{
			get { return _instance ? _instance : ( _instance = FindObjectOfType<T>() ); }
		}

		public static bool InstanceIsNull
		{
			get { return Instance == null; }
		}


		protected override void AdvancedAwake()
		{
			base.AdvancedAwake();

			_instance = this as T;
		}
	}
}
