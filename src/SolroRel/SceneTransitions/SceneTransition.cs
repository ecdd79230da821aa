using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SolroRel.SceneTransitions
{
	/// <summary>
	/// Loads scenes in the next frame, as Unity does, so the frame that asked for the load still
	/// runs to its end in the old scene.
	/// </summary>
	public static class SceneTransition
	{
		public const string MAIN_MENU_SCENE_NAME = "Main Menu";
		public const string ELTETOR_SCENE_NAME = "Elte Tor";

		private class Loader : MonoBehaviour
		{
			public IEnumerator Load(string sceneName)
			{
				yield return null;

				SceneManager.LoadScene(sceneName);
				Destroy(gameObject);
			}
		}

		public static void LoadGameScene(string sceneName)
		{
			Load(sceneName);
		}

		public static void LoadEltetor()
		{
			Load(ELTETOR_SCENE_NAME);
		}

		public static void LoadMainMenu()
		{
			Load(MAIN_MENU_SCENE_NAME);
		}

		private static void Load(string sceneName)
		{
			Loader loader = new GameObject("Scene Transition").AddComponent<Loader>();
			Object.DontDestroyOnLoad(loader.gameObject);
			loader.StartCoroutine(loader.Load(sceneName));
		}
	}
}
