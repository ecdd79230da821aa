using UnityEngine;

namespace ReusableScripts.MonoBehaviours
{
	/// <summary>
	/// A singleton that creates its own GameObject the first time Instance is read.
	/// </summary>
	public abstract class AutoGeneratingSingletonMonoBehaviour<T>
		: SingletonMonoBehaviour<T>
		where T : MonoBehaviour
	{
		public new static T Instance
		{
			get
			{
				if (!SingletonMonoBehaviour<T>.Instance)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}

				return _instance;
			}
		}
	}
}
