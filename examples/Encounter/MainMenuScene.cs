using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Encounter
{
	/// <summary>
	/// Builds the objects of the main menu scene: a button that goes to Elte Tor.
	/// </summary>
	public static class MainMenuScene
	{
		public const string Name = SceneTransition.MAIN_MENU_SCENE_NAME;

		public static void Build()
		{
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<EventSystem>();
			TempGoToScene goToScene = canvas.AddComponent<TempGoToScene>();
			GameScene.Button("Elte Tor Button", canvas).onClick.AddListener(() => goToScene.GoToScene(EltetorScene.Name));
		}
	}
}
