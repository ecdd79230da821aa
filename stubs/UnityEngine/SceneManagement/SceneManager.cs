// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders the host registers.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Action build;
			if (!Host.Scenes.TryGetBuilder(sceneName, out build))
			{
				Debug.LogError("Scene '" + sceneName + "' has no builder; the current scene stays.");
				return;
			}
			Host.Engine.DestroySceneObjects();
			build();
		}
	}
}
