using ElteTor.Tutorial;
using SolroRel.Adventures;
using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Encounter
{
	/// <summary>
	/// Builds the objects of the Elte Tor hub scene: the adventure manager, the key that enters the
	/// current tile, and the tutorial window's layout.
	/// </summary>
	public static class EltetorScene
	{
		public const string Name = SceneTransition.ELTETOR_SCENE_NAME;

		public static void Build()
		{
			new GameObject("Adventure Manager").AddComponent<AdventureManager>();
			new GameObject("Go To Game Scene").AddComponent<TempGoToGameScene>();

			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<EventSystem>();
			GameObject window = GameScene.UI("Tutorial Window", canvas);
			TutorialWindowManager manager = GameScene.UI("Window", window, typeof(TutorialWindowManager)).GetComponent<TutorialWindowManager>();
			GameScene.Set(manager, "_tutorialWindowTitleText", GameScene.Text("Title", manager.gameObject));
			GameScene.Set(manager, "_tutorialImage", GameScene.UI("Image", manager.gameObject, typeof(Image)).GetComponent<Image>());
			GameScene.Set(manager, "_tutorialParentObject", window);
			GameScene.Button("Close Button", manager.gameObject).onClick.AddListener(manager.CloseWindow);
		}
	}
}
