// Stand-in for Unity's UnityEngine (engine host): a data object that lives outside the scene.
using System;
using Host;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			Engine.Call(so, "Awake");
			Engine.Call(so, "OnEnable");
			return so;
		}

		internal override void DestroyNow()
		{
			Engine.Call(this, "OnDisable");
			Engine.Call(this, "OnDestroy");
			base.DestroyNow();
		}
	}
}
