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
	}
}
