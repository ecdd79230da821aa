using System;
using System.IO;
using System.Linq;
using Encounter;
using Host;
using SolroRel;
using SolroRel.GameStates;
using SolroRel.Units;
using Xunit;

namespace Game.Tests
{
	public class EncounterTests
	{
		[Fact]
		public void AnAllAIEncounterPlaysUntilOneSideIsDefeated()
		{
			Scene.Load();

			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.EncounterEnd, 3600f));
			Assert.True(GameController.Instance.RoundCount > 1);
			bool heroesLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).Exists(unit => unit.IsValidTarget);
			bool consulLeft = UnitController.Instance.GetAllegianceUnits(Allegiance.Consul).Exists(unit => unit.IsValidTarget);
			Assert.True(heroesLeft != consulLeft);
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
