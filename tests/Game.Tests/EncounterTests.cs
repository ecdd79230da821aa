/*
 * Runs whole encounters. The first test plays an AI encounter in the loaded scene, checks that the
 * spawner's pause depends on game speed, and checks that the encounter ends with one side defeated
 * and a single logged duration that matches real time. The second test feeds a sample input file
 * through Program.Main and reads the captured log.
 */
using System;
using System.IO;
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
			// Log captures log output until it is disposed.
			using (var log = new Log())
			{
				try
				{
					Scene.Load();
					Engine.Step();
					float started = Time.realtimeSinceStartup;
					SpawnPoint spawner = SpawnPointController.Instance.GetAllSpawnPoints()[0];
					float activatedAt = 0f, pause = 0f;
					// The pause is measured from the spawner's activation to its gain of power.
					spawner.OnSetActive += active => { if (active) activatedAt = Time.time; };
					spawner.OnSpawnerGainedPower += () => pause = Time.time - activatedAt;
					Assert.True(Scene.RunUntil(() => pause > 0f));
					// At normal speed the pause is about 0.25 s.
					Assert.InRange(pause, 0.24f, 0.27f);

					UnityEngine.Object.FindObjectOfType<SetGameSpeedScript>().GameSpeed = GameSpeed.Slow;
					Assert.True(Scene.RunUntil(() => PlayerSettings.GameSpeed == GameSpeed.Slow, 0.1f));
					PlayerSettings.GameSpeed = GameSpeed.Normal;
					// A direct set back to Normal is overwritten to Slow within 0.1 s.
					Assert.True(Scene.RunUntil(() => PlayerSettings.GameSpeed == GameSpeed.Slow, 0.1f));
					pause = 0f;
					Assert.True(Scene.RunUntil(() => pause > 0f));
					// At slow speed the pause lengthens to about 0.6 s.
					Assert.InRange(pause, 0.59f, 0.62f);

					Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.EncounterEnd, 3600f));
					float elapsed = Time.realtimeSinceStartup - started;
					Assert.True(GameController.Instance.RoundCount > 1);
					bool heroesLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Exists(unit => unit.IsValidTarget);
					bool consulLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).Exists(unit => unit.IsValidTarget);
					// Exactly one side still has valid targets.
					Assert.True(heroesLeft != consulLeft);
					// The duration must be logged only once, even after the end.
					Assert.False(Scene.RunUntil(() => log.Count("Time to complete Encounter") > 1, 5f));
					string logged = Array.Find(log.Text.Split('\n'), line => line.Contains("Time to complete Encounter"));
					// The 11 characters after " - " are parsed as hours, minutes and seconds, for
					// example "00h:01m:23s".
					TimeSpan duration = TimeSpan.ParseExact(logged.Split(" - ")[1].Substring(0, 11), @"hh\h\:mm\m\:ss\s", null);
					// The logged time may lag real time by up to 1 s or lead it by 0.1 s.
					Assert.InRange(duration.TotalSeconds, elapsed - 1f, elapsed + 0.1f);
				}
				finally
				{
					// Game speed is static, so it is put back for the other tests.
					PlayerSettings.GameSpeed = GameSpeed.Normal;
				}
			}
		}

		[Fact]
		public void ThePersonsSampleFilePlaysThroughTheStartUntilItHasRunOut()
		{
			// The path climbs from the build output to the examples folder.
			string file = Path.Combine(AppContext.BaseDirectory, "../../../../../examples/Encounter/sample-input.txt");
			using (var log = new Log())
			{
				Engine.Reset();
				// Main returns 0 once the input is used up.
				Assert.Equal(0, Program.Main(new[] { "--input", file }));
				Assert.Equal(1, log.Count("Commited to unit activation: Mage"));
				Assert.EndsWith("[Log] The input has run out.", log.Text.TrimEnd());
			}
		}
	}
}
