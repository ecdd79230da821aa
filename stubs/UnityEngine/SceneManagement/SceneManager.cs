// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders the host registers.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.Engine.DestroySceneObjects();
			Action build;
			if (Host.Scenes.TryGetBuilder(sceneName, out build))
				build();
			else
				Debug.Log("Scene '" + sceneName + "' has no builder; loaded an empty scene.");
		}
	}
}
