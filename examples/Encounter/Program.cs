using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Host;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.GameStates;
using SolroRel.SceneTransitions;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;

namespace Encounter
{
	/// <summary>
	/// The engine's part: registers the scenes, creates the adventure, loads the first tile's scene
	/// and steps frames until the level is complete or the party is defeated. With --input FILE
	/// player 0 is human and the device plays FILE, through whatever scenes it leads to, until it has
	/// run out. With --tutorial the game scene holds the tutorial.
	/// </summary>
	public static class Program
	{
		/// <summary>Game time in seconds.</summary>
		private const float TimeLimit = 3600f;

		public static int Main(string[] args)
		{
			int input = Array.IndexOf(args, "--input");
			if (args.Contains("--tutorial"))
				GameScene.Tutorial = controller => { };
			Start(input >= 0);
			float scriptEnd = float.PositiveInfinity;
			if (input >= 0)
			{
				Device.Commands["square"] = a => Device.MousePosition = Camera.main.WorldToScreenPoint(DungeonController.GetSquareScript(int.Parse(a[0]), int.Parse(a[1])).WorldPos);
				Device.PlayScript(args[input + 1]);
				scriptEnd = Time.time + ScriptLength(args[input + 1]);
			}

			bool defeated = false, inputDone = false;
			if (Engine.RunUntil(() => input >= 0 ? (inputDone = InputDone(scriptEnd)) : AdventureManager.Instance.CurrentTileData == null || (defeated = PartyDefeated()), TimeLimit))
			{
				Debug.Log(defeated ? "The party has been defeated." : inputDone ? "The input has run out." : "The level is complete.");
				return 0;
			}
			Debug.LogError(string.Format("The level was not complete within {0} seconds of game time.", TimeLimit));
			return 1;
		}

		/// <summary>
		/// The encounter has ended with no hero standing: the party stays on the tile.
		/// </summary>
		public static bool PartyDefeated()
		{
			return GameController.CurrentGameStateID == GameStateID.EncounterEnd
				&& !UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Exists(unit => unit.IsValidTarget);
		}

		/// <summary>
		/// The person's input file has been played to its last line and, in an activation phase, the turn
		/// has passed to the AI or the heroes' last step has played out.
		/// </summary>
		private static bool InputDone(float scriptEnd)
		{
			return Time.time >= scriptEnd && (GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase || TurnOrder.IsAITurn || !ActivationController.Instance.HasPendingActions);
		}

		/// <summary>
		/// The time of an input file's last line.
		/// </summary>
		private static float ScriptLength(string path)
		{
			return File.ReadLines(path).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#"))
				.Max(line => float.Parse(line.Split((char[])null, 2)[0], CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Registers the scenes, creates the adventure and loads the first tile's scene.
		/// </summary>
		public static void Start(bool humanFirstPlayer)
		{
			GameScene.HumanFirstPlayer = humanFirstPlayer;
			Scenes.Register(GameScene.Name, GameScene.Build);
			Scenes.Register(EltetorScene.Name, EltetorScene.Build);
			Scenes.Register(MainMenuScene.Name, MainMenuScene.Build);

			new GameObject("Adventure Manager").AddComponent<AdventureManager>();
			SceneTransition.LoadGameScene(AdventureManager.Instance.CurrentTileData.SceneName);
			Engine.Step();
		}
	}
}
