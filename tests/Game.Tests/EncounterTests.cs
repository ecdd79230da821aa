using System;
using System.IO;
using System.Linq;
using Encounter;
using Host;
using SolroRel;
using SolroRel.GameStates;
using SolroRel.PlayerSettingsData;
using SolroRel.Units;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EncounterTests
	{
		/// <summary>
		/// The AI's pause before the spawner gains power lengthens at slow speed, which a SetGameSpeedScript holds.
		/// </summary>
		[Fact]
		public void AnAllAIEncounterPlaysUntilOneSideIsDefeatedAndLogsItsTimeOnce()
		{
			using (var log = new Log())
			{
				try
				{
					Scene.Load();
					Engine.Step();
					float started = Time.realtimeSinceStartup;
					SpawnPoint spawner = SpawnPointController.Instance.GetAllSpawnPoints()[0];
					float activatedAt = 0f, pause = 0f;
					spawner.OnSetActive += active => { if (active) activatedAt = Time.time; };
					spawner.OnSpawnerGainedPower += () => pause = Time.time - activatedAt;
					Assert.True(Scene.RunUntil(() => pause > 0f));
					Assert.InRange(pause, 0.24f, 0.27f);

					UnityEngine.Object.FindObjectOfType<SetGameSpeedScript>().GameSpeed = GameSpeed.Slow;
					Assert.True(Scene.RunUntil(() => PlayerSettings.GameSpeed == GameSpeed.Slow, 0.1f));
					PlayerSettings.GameSpeed = GameSpeed.Normal;
					Assert.True(Scene.RunUntil(() => PlayerSettings.GameSpeed == GameSpeed.Slow, 0.1f));
					pause = 0f;
					Assert.True(Scene.RunUntil(() => pause > 0f));
					Assert.InRange(pause, 0.59f, 0.62f);

					Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.EncounterEnd, 3600f));
					float elapsed = Time.realtimeSinceStartup - started;
					Assert.True(GameController.Instance.RoundCount > 1);
					bool heroesLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Exists(unit => unit.IsValidTarget);
					bool consulLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).Exists(unit => unit.IsValidTarget);
					Assert.True(heroesLeft != consulLeft);
					Assert.False(Scene.RunUntil(() => log.Count("Time to complete Encounter") > 1, 5f));
					string logged = Array.Find(log.Text.Split('\n'), line => line.Contains("Time to complete Encounter"));
					TimeSpan duration = TimeSpan.ParseExact(logged.Split(" - ")[1].Substring(0, 11), @"hh\h\:mm\m\:ss\s", null);
					Assert.InRange(duration.TotalSeconds, elapsed - 1f, elapsed + 0.1f);
				}
				finally
				{
					PlayerSettings.GameSpeed = GameSpeed.Normal;
				}
			}
		}

		/// <summary>
		/// A person's file forms up, is defeated as the dice phase begins, exits to the main menu, goes on
		/// to Elte Tor and enters the tile again with Space.
		/// </summary>
		[Fact]
		public void AnInputRunGoesOnAfterADefeatThroughTheMainMenuAndElteTorBackToTheTile()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "2.0 key GamepadStart\n2.2 key GamepadStart\n5.0 click Main Menu Button\n5.5 click Confirm Button\n"
				+ "6.0 click Elte Tor Button\n6.5 key Space\n7.0 point\n");
			Action strike = () => {
				if (GameController.CurrentGameStateID == GameStateID.SetupPhase && UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Any(unit => unit.IsValidTarget))
					AdventureTests.Defeat(Allegiance.Heroes);
			};
			Engine.FrameStarting += strike;
			using (var log = new Log())
			{
				try {
					Engine.Reset();
					Assert.Equal(0, Program.Main(new[] { "--input", file }));
				} finally {
					Engine.FrameStarting -= strike;
				}

				Assert.Equal(1, log.Count("the party has been defeated!"));
				Assert.Equal(2, log.Count("Analytics LevelStarted"));
				Assert.Equal(GameStateID.HeroFormationSetup, GameController.CurrentGameStateID);
				Assert.EndsWith("[Log] The input has run out.", log.Text.TrimEnd());
			}
		}
	}
}
