/*
 * Runs the first tile's encounter, mostly under AI control, and checks the turn loop: the chain of
 * game states per round, how TurnOrder hands tokens between players and groups, dice assignment,
 * AI targeting, spawning and rallies. Tests watch the game by subscribing to static GameController
 * and CombatEvents events, and remove each handler in a finally block so later scenes do not call
 * it. CombatObjects joins units and spawn points, the objects that take dice and activate.
 * LoadScene subscribes before the controllers start, while LoadBoard waits past EncounterStart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolroRel;
using SolroRel.CombatEvent;
using SolroRel.FloatingTextSystem;
using SolroRel.GameStates;
using SolroRel.TileObjectives;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using SolroRel.Units;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The rules the encounter loop's controllers hold, on the first tile: three heroes against two
	/// goblins, a goblin archer leading a spiderling, and a spider nest.
	/// </summary>
	public class LoopTests
	{
		private static List<CombatObject> CombatObjects()
		{
			// Units first, then spawn points, in one list.
			return UnitController.GetUnits().Cast<CombatObject>().Concat(SpawnPointController.Instance.GetAllSpawnPoints()).ToList();
		}

		private static int Distance(GridPoint a, GridPoint b)
		{
			// Grid steps without diagonals. For example, (2,1) to (4,6) gives 2 + 5 = 7.
			return Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);
		}

		/// <summary>
		/// The scene's controllers start on the frame after the scene is loaded, so state listeners added
		/// here hear the encounter from its start (the old scene's controller drops them when destroyed).
		/// </summary>
		private static void LoadScene(GameStateChanged listener)
		{
			Scene.Load();
			GameController.OnGameStateChanged += listener;
		}

		private static void LoadBoard(bool humanFirstPlayer = false)
		{
			Scene.Load(humanFirstPlayer);
			// RunUntil's default limit is 600 seconds.
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID != GameStateID.EncounterStart));
		}

		private static bool InRound(GameStateID state, int round)
		{
			return GameController.CurrentGameStateID == state && GameController.Instance.RoundCount == round;
		}

		[Fact]
		public void StatesFollowTheirChainRoundAfterRound()
		{
			var states = new List<GameStateID>();
			// Records every state change in order.
			GameStateChanged record = states.Add;
			try {
				LoadScene(record);
				// Stops at the second RoundStart, which is the start of round two.
				Assert.True(Scene.RunUntil(() => states.Count(state => state == GameStateID.RoundStart) == 2));
			} finally {
				GameController.OnGameStateChanged -= record;
			}

			GameStateID[] round = {
				GameStateID.RoundReset, GameStateID.RoundStart, GameStateID.SetupPhase, GameStateID.PrimaryActionPhase,
				GameStateID.SecondaryActionPhase, GameStateID.RoundEnd
			};
			// Ten states in all: encounter start and formation once, a whole round beginning with
			// RoundReset, then RoundReset and RoundStart of round two.
			Assert.Equal(new[] { GameStateID.EncounterStart, GameStateID.HeroFormationSetup }.Concat(round).Concat(round.Take(2)), states);
			Assert.Equal(2, GameController.Instance.RoundCount);
		}

		[Fact]
		public void TokensAlternateByPlayerAndStayWithTheCommittedGroupUntilItHasActivated()
		{
			Scene.Load();
			Assert.True(Scene.RunUntil(() => InRound(GameStateID.SetupPhase, 1)));

			// Six groups on the first tile.
			Assert.Equal(6, UnitGroupController.GetUnitGroups().Count);
			var turns = new List<string>();
			// The test drives TurnOrder itself from the setup phase instead of letting the game
			// state do it.
			TurnOrder.Instance.StartUnitActivationPhase();
			while (TurnOrder.ValidTurn) {
				int player = TurnOrder.CurrentPlayerIndex;
				UnitGroupType type = TurnOrder.CurrentTokenType;
				turns.Add(player + " " + type);

				// Picks the current player's group of the token's type that still has members to
				// activate. First throws if TurnOrder offers a token nobody can use.
				UnitGroup group = UnitGroupController.GetUnitGroups().First(g => g.Player.PlayerIndex == player && g.Type == type && g.NonActivatedMemberCount > 0);
				TurnOrder.Instance.CommittedToActivation(group);
				foreach (CombatObject member in CombatObjects().Where(obj => obj.UnitGroup == group)) {
					// Before each member finishes, the turn still shows the same player and token.
					Assert.Equal(player + " " + type, TurnOrder.CurrentPlayerIndex + " " + TurnOrder.CurrentTokenType);
					member.ActivationComplete();
					// The last hero activates out of turn, so its token is passed over.
					if (turns.Count == 3)
						CombatObjects().First(obj => obj.Rank == UnitRank.Hero && !obj.HasActivatedThisRound).ActivationComplete();
					// Called after each activation so TurnOrder can pass the token once the group
					// is done.
					TurnOrder.Instance.CheckForNewTurn();
				}
			}

			// Only two hero tokens are played although there are three heroes, because the third
			// hero activated out of turn. Player 1 takes the last two tokens back to back.
			Assert.Equal(new[] { "0 Hero", "1 Pack", "0 Hero", "1 Squad", "1 SpawnPoint" }, turns);
		}

		[Fact]
		public void AGroupActivatesMemberAfterMemberBeforeTheTurnPasses()
		{
			var order = new List<CombatObject>();
			bool allActivated = false;
			// Records activations only in round one.
			CEUnitActivationHasEnded ended = obj => {
				if (GameController.Instance.RoundCount == 1)
					order.Add((CombatObject) obj);
			};
			GameStateChanged phaseOver = state => {
				// At SecondaryActionPhase, checks whether every grouped object has activated.
				if (state == GameStateID.SecondaryActionPhase && GameController.Instance.RoundCount == 1)
					allActivated = CombatObjects().Where(obj => obj.UnitGroup != null).All(obj => obj.HasActivatedThisRound);
			};
			CombatEvents.OnUnitEndedActivation += ended;
			try {
				LoadScene(phaseOver);
				Assert.True(Scene.RunUntil(() => GameController.Instance.RoundCount == 2));

				List<CombatObject> goblins = order.Where(obj => obj.UniqueID == "enemy-goblin").ToList();
				Assert.Equal(2, goblins.Count);
				Assert.Same(goblins[0].UnitGroup, goblins[1].UnitGroup);
				// The two goblins activate back to back. This is shown by the later index being
				// one past the earlier.
				int first = Math.Min(order.IndexOf(goblins[0]), order.IndexOf(goblins[1]));
				Assert.True(first > 0);
				Assert.Equal(first + 1, Math.Max(order.IndexOf(goblins[0]), order.IndexOf(goblins[1])));
				// A hero activates just before the goblin pair and just after it, so the turn
				// passes only once the whole group is done.
				Assert.Equal(Allegiance.Heroes, order[first - 1].Allegiance);
				Assert.Equal(Allegiance.Heroes, order[first + 2].Allegiance);
				Assert.True(allActivated);
			} finally {
				CombatEvents.OnUnitEndedActivation -= ended;
				GameController.OnGameStateChanged -= phaseOver;
			}
		}

		[Fact]
		public void AIPlayersTakeTurnsGivingEveryObjectOneOfItsOwnDice()
		{
			var turns = new List<string>();
			// Records the player holding the turn and the object's side at each assignment.
			CEUnitWasAssignedActionDice assigned = (obj, face) => turns.Add(TurnOrder.CurrentPlayerIndex + " " + obj.Allegiance);
			CombatEvents.OnUnitWasAssignedActionDice += assigned;
			try {
				Scene.Load();
				Assert.True(Scene.RunUntil(() => InRound(GameStateID.SetupPhase, 1)));
			} finally {
				CombatEvents.OnUnitWasAssignedActionDice -= assigned;
			}

			// The sides alternate while both have objects without a die. Player 1 then assigns its
			// last two back to back.
			Assert.Equal(new[] { "0 Heroes", "1 Consul", "0 Heroes", "1 Consul", "0 Heroes", "1 Consul", "1 Consul" }, turns);
			Assert.Equal(8, CombatObjects().Count);
			// Every die face comes from its own object's dice data.
			Assert.All(CombatObjects(), obj => Assert.Contains(obj.AssignedDice, obj.GetDiceData().DieFaces));
		}

		[Fact]
		public void AHumanGivesADieOnlyToOwnObjectsWithoutOneAndTheAIAnswers()
		{
			LoadBoard(true);
			// Confirms the formation through the state's input directly.
			GameController.Instance.CurrentGameStateInput.GamepadStartButtonPressed();
			Assert.True(Scene.RunUntil(() => InRound(GameStateID.SetupPhase, 1)));
			List<UnitScript> heroes = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes);
			UnitScript goblin = UnitController.GetUnits().First(unit => unit.UniqueID == "enemy-goblin");
			// Counts one side's objects that hold a die.
			Func<Allegiance, int> withDice = side => CombatObjects().Count(obj => obj.Allegiance == side && obj.AssignedDice != ActionDiceFace.None);

			Assert.True(TurnOrder.IsHumanTurn);
			// Confirming on the goblin, an enemy of the human, gives nobody a die.
			SelectionController.SelectUnit(goblin, false);
			GameController.Instance.CurrentGameStateInput.GamepadConfirmButtonPressed();
			Assert.Equal(0, withDice(Allegiance.Heroes) + withDice(Allegiance.Consul));

			SelectionController.SelectUnit(heroes[1], false);
			GameController.Instance.CurrentGameStateInput.GamepadConfirmButtonPressed();
			// A hero gets a die, the AI answers with one Consul die, and the turn is back with
			// player 0.
			Assert.NotEqual(ActionDiceFace.None, heroes[1].AssignedDice);
			Assert.Equal(1, withDice(Allegiance.Consul));
			Assert.Equal(0, TurnOrder.CurrentPlayerIndex);

			// Confirming again on the same hero, which already has a die, changes nothing on
			// either side.
			SelectionController.SelectUnit(heroes[1], false);
			GameController.Instance.CurrentGameStateInput.GamepadConfirmButtonPressed();
			Assert.Equal(1, withDice(Allegiance.Heroes));
			Assert.Equal(1, withDice(Allegiance.Consul));
		}

		[Fact]
		public void WithoutConsulUnitsOrSpawnPointsTheDicePhaseIsSkipped()
		{
			int skipped = 0;
			int assignedDice = 0;
			SkippedDicePhase skip = () => skipped++;
			CEUnitWasAssignedActionDice assigned = (obj, face) => assignedDice++;
			GameStateChanged clearConsul = state => {
				if (state != GameStateID.HeroFormationSetup)
					return;
				// At formation setup, removes every Consul object, both units and spawn points,
				// then sets the objectives up again.
				CombatObjects().Where(obj => obj.Allegiance == Allegiance.Consul).ToList().ForEach(obj => obj.RemoveUnit());
				LevelObjectivesController.SetupQuests();
			};
			GameController.OnSkippedDicePhase += skip;
			CombatEvents.OnUnitWasAssignedActionDice += assigned;
			try {
				LoadScene(clearConsul);
				// Stops at round three's start, or at encounter end if the encounter finishes
				// first.
				Assert.True(Scene.RunUntil(() => InRound(GameStateID.RoundStart, 3) || GameController.CurrentGameStateID == GameStateID.EncounterEnd));
			} finally {
				GameController.OnSkippedDicePhase -= skip;
				GameController.OnGameStateChanged -= clearConsul;
				CombatEvents.OnUnitWasAssignedActionDice -= assigned;
			}

			// The encounter went on without enemies. The dice phase was skipped in rounds one and
			// two, and no die was assigned, heroes' included.
			Assert.Equal(GameStateID.RoundStart, GameController.CurrentGameStateID);
			Assert.Equal(2, skipped);
			Assert.Equal(0, assignedDice);
		}

		/// <summary>
		/// Only the archer acts in round one. One far hero has aggro, the other far one is nearly dead:
		/// an offensive archer shoots the one with aggro, a neutral one (at half health) the nearest.
		/// Neither is in reach from where it starts, so it moves first, as its move preference says.
		/// </summary>
		[Fact]
		public void AIUnitsPickTargetsByTheirGoalAndMoveBeforeActing()
		{
			// Runs the setup twice: offensive archer first, then neutral.
			foreach (bool neutral in new[] { false, true }) {
				UnitScript archer = null;
				List<UnitScript> heroes = null;
				UnitScript struck = null;
				GridPoint start = default(GridPoint);
				GameStateChanged arrange = state => {
					if (GameController.Instance.RoundCount != 1)
						return;
					if (state == GameStateID.RoundStart) {
						archer = UnitController.GetUnits().Single(unit => unit.UniqueID == "enemy-goblin-archer");
						if (neutral)
							archer.DirectHealthChange(archer.MaxHealth/2 - archer.CurrentHealth);
						// Marks everything but the archer as activated, so only the archer acts.
						CombatObjects().Where(obj => obj != archer).ToList().ForEach(obj => obj.ActivationComplete());
					} else if (state == GameStateID.PrimaryActionPhase) {
						start = archer.GridPoint;
						// Heroes are sorted by grid distance from the archer's start, nearest
						// first.
						heroes = UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).OrderBy(hero => Distance(hero.GridPoint, start)).ToList();
						foreach (UnitScript hero in heroes) {
							// Aggro is lowered on all heroes, then raised on the second nearest.
							// The farthest hero is set to 1 health.
							hero.AdjustAggro(-9);
							// Keeps only the first hero focused.
							hero.WasFocused += focused => struck = struck ?? hero;
						}
						heroes[1].AdjustAggro(3);
						heroes[2].DirectHealthChange(1 - heroes[2].CurrentHealth);
					}
				};
				try {
					LoadScene(arrange);
					Assert.True(Scene.RunUntil(() => GameController.Instance.RoundCount == 2));
				} finally {
					GameController.OnGameStateChanged -= arrange;
				}

				UnitScript expected = neutral ? heroes[0] : heroes[1];
				// The nearest hero is strictly nearer than the one with aggro, so the two goals
				// pick different targets. Both targets are more than five steps away, and the
				// archer left its start square.
				Assert.True(Distance(heroes[0].GridPoint, start) < Distance(heroes[1].GridPoint, start));
				Assert.True(Distance(expected.GridPoint, start) > 5);
				Assert.Same(expected, struck);
				Assert.NotEqual(start, archer.GridPoint);
			}
		}

		[Fact]
		public void ASpawnPointGainsPowerAndSpawnsNextToItselfOnItsTurn()
		{
			LoadBoard();
			SpawnPoint nest = SpawnPointController.Instance.GetAllSpawnPoints().Single();
			int gains = 0;
			nest.OnSpawnerGainedPower += () => gains++;
			// Snapshot of the units, used below to find the one spawned.
			List<UnitScript> before = UnitController.GetUnits();

			Assert.True(Scene.RunUntil(() => nest.HasActivatedThisRound));
			Assert.Equal(1, gains);
			UnitScript spawned = UnitController.GetUnits().Except(before).Single();
			Assert.Contains(spawned.UniqueID, new[] { "enemy-spiderling", "enemy-goblin" });
			Assert.Equal(Allegiance.Consul, spawned.Allegiance);
			// Diagonals count as adjacent, because the larger of the two axis distances must be 1.
			Assert.Equal(1, Math.Max(Math.Abs(spawned.GridPoint.x - nest.GridPoint.x), Math.Abs(spawned.GridPoint.y - nest.GridPoint.y)));
			// The spawned unit has no group until round two's setup, where it joins one and gets a
			// die.
			Assert.Null(spawned.UnitGroup);

			Assert.True(Scene.RunUntil(() => InRound(GameStateID.SetupPhase, 2)));
			Assert.NotNull(spawned.UnitGroup);
			Assert.NotEqual(ActionDiceFace.None, spawned.AssignedDice);
		}

		/// <summary>
		/// The heroes sit out round one. On its squad's turn the archer calls the rally and the spiderling is
		/// rallied; once the archer dies the spiderling scatters.
		/// </summary>
		[Fact]
		public void ASquadsLeaderRalliesItOnItsTurnAndItsInsignificantMembersScatterWhenTheLeaderDies()
		{
			int rallies = 0;
			CEUnitCalledRally called = obj => rallies++;
			GameStateChanged heroesWait = state => {
				// Ends every hero's activation at round one's start, so the enemies act.
				if (state == GameStateID.RoundStart && GameController.Instance.RoundCount == 1)
					UnitController.Instance.GetAllegianceUnits(Allegiance.Heroes).ForEach(hero => hero.ActivationComplete());
			};
			CombatEvents.OnUnitCalledRally += called;
			try {
				LoadScene(heroesWait);
				Assert.True(Scene.RunUntil(() => rallies > 0));
			} finally {
				CombatEvents.OnUnitCalledRally -= called;
				GameController.OnGameStateChanged -= heroesWait;
			}

			UnitScript archer = UnitController.GetUnits().Single(unit => unit.UniqueID == "enemy-goblin-archer");
			UnitScript spiderling = UnitController.GetUnits().First(unit => unit.UniqueID == "enemy-spiderling");
			Assert.Equal(UnitGroupType.Squad, archer.UnitGroup.Type);
			Assert.Same(archer.UnitGroup, spiderling.UnitGroup);
			// After the rally, the portraits panel shows two Rally! prompts.
			Assert.Equal(new[] { "Rally!", "Rally!" }, Prompts());

			Assert.True(Scene.RunUntil(() => InRound(GameStateID.SetupPhase, 2)));
			// The change is minus the current health, bringing the archer to zero.
			archer.DirectHealthChange(-archer.CurrentHealth);
			Assert.True(Scene.RunUntil(() => spiderling.Scattering));
			Assert.Contains("Scatter!", Prompts());
		}

		private static string[] Prompts()
		{
			// Reads the texts shown in the prompt controller's portraits panel.
			return UnityEngine.Object.FindObjectOfType<TextPromptController>().portraitsPanel.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray();
		}
	}
}
