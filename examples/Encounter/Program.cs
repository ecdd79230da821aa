using System;
using Host;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.GameStates;
using SolroRel.SceneTransitions;
using UnityEngine;

namespace Encounter
{
	/// <summary>
	/// The engine's part: registers the game scene, creates the adventure, loads the first tile's
	/// scene and steps frames until the encounter ends. With --input FILE player 0 is human and the
	/// device plays FILE.
	/// </summary>
	public static class Program
	{
		/// <summary>Game time in seconds.</summary>
		private const float TimeLimit = 3600f;

		public static int Main(string[] args)
		{
			int input = Array.IndexOf(args, "--input");
			Start(input >= 0);
			if (input >= 0)
				Device.PlayScript(args[input + 1]);

			if (Engine.RunUntil(() => GameController.CurrentGameStateID == GameStateID.EncounterEnd, TimeLimit))
				return 0;
			Debug.LogError(string.Format("The encounter did not end within {0} seconds of game time.", TimeLimit));
			return 1;
		}

		/// <summary>
		/// Registers the game scene, creates the adventure and loads the first tile's scene.
		/// </summary>
		public static void Start(bool humanFirstPlayer)
		{
			GameScene.HumanFirstPlayer = humanFirstPlayer;
			Scenes.Register(GameScene.Name, GameScene.Build);

			new GameObject("Adventure Manager").AddComponent<AdventureManager>();
			SceneTransition.LoadGameScene(AdventureManager.Instance.CurrentTileData.SceneName);
			Engine.Step();
		}
	}
}
