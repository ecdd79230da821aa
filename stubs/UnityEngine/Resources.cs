// Stand-in for Unity's UnityEngine.Resources, reading the JSON data assets of Host.Assets.
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Host.Assets.Load(path) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Host.Assets.LoadAll(path, typeof(T)).Cast<T>().ToArray();
		}

		public static void UnloadUnusedAssets()
		{
			Host.Assets.UnloadUnused();
		}
	}
}
