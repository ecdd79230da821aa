/*
 * Plays abilities, status effects, tile effects and deaths through CombatController's queue on the
 * formation-setup board from BoardTests.LoadBoard. It then checks health, armour, stats, positions
 * and the combat events raised. Most tests queue actions with Use or a CombatController.Add…Action
 * call, then call RunQueue, which starts the queue and lets frames run until its completion
 * callback fires. Status ticks, round triggers and die assignments are called directly on
 * UnitController and the units. The last test instead lets the game's own states and AI play a
 * round, steered from a GameStateChanged handler.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Ability;
using CharacterData.Enemy;
using Host;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.GameStates;
using SolroRel.Units;
using SolroRel.Zones;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Abilities and effects played through CombatController's queue on the first tile's board, in
	/// formation setup: Knight (2,1), Cleric (3,1), Mage (4,1); Goblins (2,6) and (5,6), Goblin Archer (3,7).
	/// </summary>
	public class CombatTests
	{
		[Fact]
		public void AnAttackIsStoppedByBlockBeforeArmourAndOnlyHealthDamageIsAnnounced()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), goblin = At(2, 6);
			IAbilityComponent strike = knight.StandardAttack.GetFirst();
			var damaged = new List<ICombatObject>();
			CEUnitReceivedDamage onDamaged = damaged.Add;
			CombatEvents.OnUnitReceivedDamage += onDamaged;
			try
			{
				// The knight's strike deals 2. Block 2 absorbs all of it, leaving health 3 and
				// armour 1. Without block the strike takes the 1 armour and then 1 health. Weaken
				// 1 cuts the third strike to 1, which comes from health since no armour is left.
				goblin.Status.ApplyStatusEffect(Effect(StatusEffectID.Block, 2));
				Use(knight, strike, 2, 6);
				RunQueue();
				Assert.Equal(new[] { 3, 1 }, new[] { goblin.CurrentHealth, goblin.CurrentArmor });

				goblin.Status.RemoveStatusEffect(StatusEffectID.Block);
				Use(knight, strike, 2, 6);
				RunQueue();
				Assert.Equal(new[] { 2, 0 }, new[] { goblin.CurrentHealth, goblin.CurrentArmor });

				knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Weaken, 1, 2));
				Use(knight, strike, 2, 6);
				RunQueue();
				Assert.Equal(1, goblin.CurrentHealth);
				// The fully blocked strike raised no damage event; the other two strikes each
				// raised one.
				Assert.Equal(new ICombatObject[] { goblin, goblin }, damaged);
			}
			finally
			{
				CombatEvents.OnUnitReceivedDamage -= onDamaged;
			}
		}

		[Fact]
		public void SupportiveAbilitiesHealValidTargetsUpToMaxHealthAndDrawAggroOncePerRound()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), goblin = At(2, 6);
			IAbilityComponent mend = Component(cleric, "Mend"), strike = knight.StandardAttack.GetFirst();
			knight.DirectHealthChange(-5);
			cleric.DirectHealthChange(-1);
			goblin.DirectHealthChange(-2);

			// Mend heals 2, taking the knight 3 → 5 → 7, which leaves no room for damage from his
			// strikes at his allies. The goblin is not a valid target for it. However many mends
			// land in one round, the cleric gains 2 aggro. After the turn reset the next mend adds
			// 2 more and heals the knight only to his maximum of 8.
			Use(cleric, mend, 2, 1);
			Use(cleric, mend, 2, 1);
			Use(cleric, mend, 3, 1);
			Use(cleric, mend, 2, 6);
			Use(knight, strike, 3, 1);
			Use(knight, strike, 2, 1);
			RunQueue();

			Assert.Equal(new[] { 7, 6, 1 }, new[] { knight.CurrentHealth, cleric.CurrentHealth, goblin.CurrentHealth });
			Assert.Equal(2, cleric.CurrentAggro);

			UnitController.ResetTurnPropertiesForAllUnits();
			Use(cleric, mend, 2, 1);
			RunQueue();
			Assert.Equal(8, knight.CurrentHealth);
			Assert.Equal(4, cleric.CurrentAggro);
		}

		/// <summary>
		/// The knight's cleave lies ahead of him, turned to the nearest of eight directions, its middle square
		/// hitting harder; the mage's frost nova lies around her and hits through block.
		/// </summary>
		[Fact]
		public void DirectionalAreasTurnTowardTheTargetSelfAreasLieAroundTheUserAndSquaresAddTheirModifiers()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), mage = At(4, 1);
			IAbilityComponent cleave = Component(knight, "Cleave"), nova = Component(mage, "Frost Nova");
			// Aimed straight, cleave covers a three-square front one step toward the target plus
			// the square beyond it, and the middle square carries modifier 1. Aimed diagonally, as
			// at (3,2) or (1,0), the front turns and has only three squares. Frost Nova covers the
			// eight squares around the mage, all with modifier 0.
			Assert.Equal(new[] { (1, 2, 0), (2, 2, 1), (3, 2, 0), (2, 3, 0) }, Zone(P(2, 1), P(2, 3), cleave));
			Assert.Equal(new[] { (2, 2, 0), (3, 2, 1), (3, 1, 0) }, Zone(P(2, 1), P(3, 2), cleave));
			Assert.Equal(new[] { (2, 0, 0), (1, 0, 1), (1, 1, 0) }, Zone(P(2, 1), P(1, 0), cleave));
			Assert.Equal(new[] { (4, 2, 0), (5, 1, 0), (4, 0, 0), (3, 1, 0), (5, 2, 0), (5, 0, 0), (3, 0, 0), (3, 2, 0) }, Zone(P(4, 1), P(4, 1), nova));

			UnitScript side = Spawn("Goblin (enemy-goblin)", 1, 2), middle = Spawn("Goblin (enemy-goblin)", 2, 2), guarded = Spawn("Goblin (enemy-goblin)", 5, 2);
			guarded.Status.ApplyStatusEffect(Effect(StatusEffectID.Block, 2));
			Use(knight, cleave, 2, 3);
			Use(mage, nova, 4, 1);
			// Cleave deals 1, so the side goblin loses only its 1 armour. The middle goblin takes
			// 1 + 1: its armour and then 1 health, leaving 2 and 0. The nova strips the guarded
			// goblin's armour despite Block 2 and slows it to movement 2.
			RunQueue();
			Assert.Equal(new[] { 3, 0, 2, 0, 3, 0 }, new[] { side.CurrentHealth, side.CurrentArmor, middle.CurrentHealth, middle.CurrentArmor, guarded.CurrentHealth, guarded.CurrentArmor });
			Assert.Equal(new[] { 6, 2 }, new[] { cleric.CurrentHealth, guarded.MovementRange });

			// A completed one-square move queues one more point of damage for the middle goblin.
			middle.CompletedMoveAction(1);
			RunQueue();
			Assert.Equal(1, middle.CurrentHealth);
		}

		[Fact]
		public void TheQueuePlaysItsActionsWithTheirDelaysThenCallsEveryWaitingCallbackOnce()
		{
			BoardTests.LoadBoard();
			int calls = 0;
			// An empty queue calls the callback at once.
			CombatController.RunCombatQueue(() => calls++);
			Assert.Equal(1, calls);

			CombatController.AddWaitAction(1f);
			CombatController.AddWaitAction(0.5f);
			Assert.Equal(2, CombatController.PendingActionsCount);
			Assert.False(CombatController.InProgress);

			// Starting the queue takes the first wait at once, leaving one pending. A second
			// RunCombatQueue during the run only adds its callback, and the wait added now joins
			// the same run. That makes 1 + 0.5 + 0.5 = 2 s, so nothing finishes by 1.9 s. Each
			// waiting callback then runs once: 1 + 1 + 10 = 12.
			CombatController.RunCombatQueue(() => calls++);
			Assert.True(CombatController.InProgress);
			Assert.Equal(1, CombatController.PendingActionsCount);
			CombatController.RunCombatQueue(() => calls += 10);
			CombatController.AddWaitAction(0.5f);
			Assert.False(Scene.RunUntil(() => !CombatController.InProgress, 1.9f));
			Assert.Equal(1, calls);

			Assert.True(Scene.RunUntil(() => !CombatController.InProgress, 0.2f));
			Assert.Equal(12, calls);
			Assert.Equal(0, CombatController.PendingActionsCount);
		}

		[Fact]
		public void StatusEffectsChangeStatsUntilTheyTickOutOrTheRoundEnds()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1);
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Toughen, 2, 2));
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Break, 1, 2));
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Enpower, 2, 1));
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Weaken, 1, 3));
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Slow, 1, 1));
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Block, 1, 1));
			StatusEffect untilRoundEnd = (StatusEffect)Effect(StatusEffectID.Hasten, 2, 1);
			untilRoundEnd.SetAsRemoveOnRoundEnd();
			knight.Status.ApplyStatusEffect(untilRoundEnd);
			// The knight's base stats are health 8, armour 2, power 0, movement 3 and block 0.
			// Toughen +2 raises both max and current health to 10. Break takes 1 armour. Power is
			// 2 − 1 = 1. Movement is 3 − 1 + 2 = 4. Block is 1.
			Assert.Equal(10, knight.CurrentHealth);
			Assert.Equal(new[] { 10, 1, 1, 4, 1 }, Stats(knight));

			// Each tick shortens every effect by one round. The first ends Enpower, Slow and
			// Block, leaving power −1, movement 3 + 2 and block 0. The second ends Toughen and
			// Break, and the third ends Weaken. Hasten ends with the round, so it outlasts the
			// ticks and goes only at the turn reset.
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 10, 1, -1, 5, 0 }, Stats(knight));
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 8, 2, -1, 5, 0 }, Stats(knight));
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 8, 2, 0, 5, 0 }, Stats(knight));

			UnitController.ResetTurnPropertiesForAllUnits();
			Assert.Equal(3, knight.MovementRange);
		}

		/// <summary>
		/// A hexer's hex passes armour, weakens and charms; its curse strips buffs, sickens and breaks; the cleric's
		/// sanctify clears everything, then guards against poison, toughens, hastens and heals; her vigil rids debuffs.
		/// </summary>
		[Fact]
		public void ShippedAbilitiesGiveTheirEffectsAndImmunityRemedyDispelAndClearRemoveTheirKindAndAggroIsCapped()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), goblin = At(2, 6), hexer = Spawn("Goblin Hexer (enemy-goblin-hexer)", 2, 3);
			Use(hexer, Component(hexer, "Hex"), 2, 1);
			RunQueue();
			// Hex deals 1 past the knight's 2 armour, leaving health 7, and sets his power and
			// block to −1.
			Assert.Equal(new[] { 8, 2, -1, 3, -1 }, Stats(knight));
			Assert.Equal(new[] { 7, 2 }, new[] { knight.CurrentHealth, knight.CurrentArmor });

			knight.AssignActionDice(ActionDiceFace.RedSpecial);
			Use(hexer, Component(hexer, "Withering Curse"), 2, 1);
			RunQueue();
			// The curse lowers max health 8 → 7 and max armour 2 → 1. It costs 1 health and the
			// remaining armour.
			Assert.Equal(new[] { 7, 1, -1, 3, -1 }, Stats(knight));
			Assert.Equal(new[] { 6, 0 }, new[] { knight.CurrentHealth, knight.CurrentArmor });

			Use(cleric, Component(cleric, "Sanctify"), 2, 1);
			RunQueue();
			// Sanctify aimed at the knight's square swaps him with the cleric, so he now stands on
			// (3,1). His debuffs are gone, and his max health is 9 and movement 4.
			Assert.Equal(new[] { 9, 2, 0, 4, 0 }, Stats(knight));
			Assert.Same(knight, At(3, 1));
			// Both attacks aim at (3,1), the knight's new square. After them and his own ability
			// action nothing is left queued.
			Use(goblin, Shipped("Venom Bite"), 3, 1);
			Use(hexer, Component(hexer, "Hex"), 3, 1);
			RunQueue();
			knight.CompletedAbilityAction();
			Assert.Equal(0, CombatController.PendingActionsCount);
			Assert.Equal(new[] { 6, 0, -1 }, new[] { knight.CurrentHealth, knight.CurrentArmor, knight.Status.PowerModification });

			// The round-end trigger clears the new debuffs and heals 1, taking health 6 → 7.
			UnitController.Instance.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundEnd);
			RunQueue();
			Assert.Equal(new[] { 9, 2, 0, 4, 0 }, Stats(knight));
			Assert.Equal(7, knight.CurrentHealth);
			// Aggro is capped: an Aggro effect of 12 leaves 9.
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Aggro, 12));
			Assert.Equal(9, knight.CurrentAggro);
		}

		[Fact]
		public void MoveActionRoundAndApplyTriggeredEffectsQueueDirectActionsPastBlockAndArmour()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), goblin = At(2, 6);
			// Block 3 for five rounds never stops the damage queued below; all of it reaches
			// health.
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Block, 3, 5));

			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(goblin, StatusEffectID.Bleed, 1, 3));
			// A move of zero squares queues nothing for the bleed, and a move of two queues one
			// action.
			knight.CompletedMoveAction(0);
			Assert.Equal(0, CombatController.PendingActionsCount);
			knight.CompletedMoveAction(2);
			Assert.Equal(1, CombatController.PendingActionsCount);

			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(goblin, StatusEffectID.Poison, 2, 3));
			knight.CompletedAbilityAction();
			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(goblin, StatusEffectID.Fire, 1, 1));
			UnitController.Instance.TickStatusEffects();
			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(goblin, StatusEffectID.Wound, 1, 1));
			CombatController.AddDirectAction(goblin, knight, new DirectActionData(new List<IStatusEffect> { Effect(StatusEffectID.Slow, 1, 5) }));
			// The direct Slow is the last of the five actions. The rest come from the move, the
			// ability action and the tick.
			Assert.Equal(5, CombatController.PendingActionsCount);
			RunQueue();
			// Health drops 8 → 3 while armour stays 2, so all 5 points passed both block and
			// armour. The Slow cuts movement to 2.
			Assert.Equal(new[] { 3, 2, 2 }, new[] { knight.CurrentHealth, knight.CurrentArmor, knight.MovementRange });

			// This tick queues nothing. Heal 2 then raises health 3 → 5.
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(0, CombatController.PendingActionsCount);
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Heal, 2));
			RunQueue();
			Assert.Equal(5, knight.CurrentHealth);

			// A heal of two rounds heals again when the first round ends, then runs out.
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Heal, 1, 2));
			// The heal gives 1 on applying and 1 at the first tick, and the second tick removes
			// it: 5 + 1 + 1 = 7.
			for (int round = 0; round < 2; round++)
				UnitController.Instance.TickStatusEffects();
			RunQueue();
			Assert.Equal(7, knight.CurrentHealth);
			Assert.DoesNotContain(knight.Status.StatusEffects, effect => effect.ID == StatusEffectID.Heal);
		}

		/// <summary>
		/// The knight pounces (leaps) a square ahead, the mage shadow-steps (teleports), not onto a unit but east;
		/// the cleric's sanctify swaps her with the knight, who grabs (pulls) a goblin two squares nearer, and the mage
		/// bashes (pushes) it.
		/// </summary>
		[Fact]
		public void PhysicalEffectsMoveUnitsBetweenSquaresAndAnnounceEachEntry()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), mage = At(4, 1), goblin = At(5, 6);
			UnitScript[] moved = { knight, cleric, mage, goblin };
			var entered = new List<ICombatObject>();
			CEUnitEnteredSquare onEntered = (unit, square) => entered.Add(unit);
			CombatEvents.OnUnitEnteredSquare += onEntered;
			try
			{
				// Pounce lands the knight one square ahead on (2,2). The first Shadow Step aims at
				// the cleric's square and moves nobody, and the second leaves the mage on (5,1).
				// Sanctify swaps the cleric and knight, putting the cleric on (2,2) and the knight
				// on (3,1). Chain Grab pulls the goblin from (5,6) to (4,4). Shield Bash pushes it
				// on to (3,5), and it ends at 1 health.
				Use(knight, Shipped("Pounce"), 2, 3);
				Use(mage, Shipped("Shadow Step"), 3, 1);
				Use(mage, Shipped("Shadow Step"), 6, 1);
				Use(cleric, Component(cleric, "Sanctify"), 2, 2);
				Use(knight, Shipped("Chain Grab"), 5, 6);
				Use(mage, Component(knight, "Shield Bash"), 4, 4);
				RunQueue();
				// Moves are animated, so frames run until every graphics position reaches its
				// square.
				Assert.True(Scene.RunUntil(() => moved.All(unit => unit.WorldPos == unit.CurrentSquare.WorldPos), 0.5f));
			}
			finally
			{
				CombatEvents.OnUnitEnteredSquare -= onEntered;
			}

			Assert.Equal(new[] { P(3, 1), P(2, 2), P(5, 1), P(3, 5) }, moved.Select(unit => unit.GridPoint));
			Assert.All(moved, unit => Assert.Same(unit, unit.CurrentSquare.OccupyingObject));
			Assert.False(DungeonController.GetSquareScript(2, 1).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(4, 1).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(5, 6).IsOccupied);
			Assert.Equal(1, goblin.CurrentHealth);
			Assert.Equal(new ICombatObject[] { knight, mage, cleric, knight, goblin, goblin }, entered);
		}

		/// <summary>
		/// The cleric beside the mage has no square to be pulled to; the goblin farther off is still pulled.
		/// </summary>
		[Fact]
		public void APullGoesOnPastATargetWithNoRoomToComeNearer()
		{
			BoardTests.LoadBoard();
			UnitScript mage = At(4, 1), cleric = At(3, 1), goblin = At(5, 6);
			// The zone list names the cleric first. With no nearer square beside the mage she
			// stays, and the goblin is still pulled from (5,6) to (4,4).
			CombatController.AddAbilityAction(mage, Shipped("Chain Grab"), goblin.CurrentSquare, new List<GridPoint> { P(3, 1), P(5, 6) });
			RunQueue();
			Assert.Equal(new[] { P(3, 1), P(4, 4) }, new[] { cleric.GridPoint, goblin.GridPoint });
		}

		[Fact]
		public void FireLeftOnSquaresBurnsWhoeverStandsThereEachRoundUntilItRunsOut()
		{
			BoardTests.LoadBoard();
			UnitScript mage = At(4, 1), goblin = At(5, 6);
			IAbilityComponent firebolt = Component(mage, "Firebolt");
			// Toughen 2 for nine rounds raises the goblin to 5 health, so burns can be counted
			// without killing it. The bolt leaves 4, and two tile updates burn 1 each, giving 2.
			goblin.Status.ApplyStatusEffect(Effect(StatusEffectID.Toughen, 2, 9));
			Use(mage, firebolt, 5, 6);
			Use(mage, firebolt, 4, 4);
			RunQueue();
			Assert.Equal(4, goblin.CurrentHealth);
			Assert.Equal("Fire1", DungeonController.GetSquareScript(5, 6).CurrentTileEffect.Name);
			Assert.NotNull(DungeonController.GetSquareScript(4, 4).CurrentTileEffect);

			TileEffectsController.UpdateTileEffects();
			// Two squares burn, but only the occupied one queues an action. Both fires run out
			// after the second update, and a third update queues nothing.
			Assert.Equal(1, CombatController.PendingActionsCount);
			RunQueue();
			TileEffectsController.UpdateTileEffects();
			RunQueue();
			Assert.Equal(2, goblin.CurrentHealth);
			Assert.Null(DungeonController.GetSquareScript(5, 6).CurrentTileEffect);
			Assert.Null(DungeonController.GetSquareScript(4, 4).CurrentTileEffect);
			TileEffectsController.UpdateTileEffects();
			Assert.Equal(0, CombatController.PendingActionsCount);
		}

		/// <summary>
		/// A goblin summons a spiderling on the first open square; a hexer dies once and its dying curse sets the
		/// mage beside it aflame.
		/// </summary>
		[Fact]
		public void ASummonedUnitDiesOnceIsRemovedFromTheBoardAndTriggersItsOnDeathAbility()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), mage = At(4, 1), goblin = At(2, 6), hexer = Spawn("Goblin Hexer (enemy-goblin-hexer)", 5, 2);
			// The summon takes the first open square of the zone list. (3,1) holds the cleric, so
			// the spiderling appears on (3,2).
			CombatController.AddAbilityAction(goblin, Shipped("Summon Spiderling"), DungeonController.GetSquareScript(3, 2), new List<GridPoint> { P(3, 1), P(3, 2) });
			RunQueue();
			UnitScript spider = At(3, 2);
			Assert.Equal("Spiderling", spider.Name);
			Assert.Equal(Allegiance.Consul, spider.Allegiance);
			Assert.Contains(spider, UnitController.GetUnits());

			var died = new List<ICombatObject>();
			CEUnitHasDied onDied = unit => died.Add(unit);
			CombatEvents.OnUnitHasDied += onDied;
			try
			{
				// 1 damage kills the spiderling and 4 the hexer. The later hit on the dead hexer
				// adds no second death event. The repeated death action for the goblin is queued
				// only once; it removes the goblin from the board and the unit list, but no death
				// event for the goblin is recorded here.
				CombatController.AddDirectAction(knight, spider, new DirectActionData("Test", -1, 0, 0));
				CombatController.AddDirectAction(knight, hexer, new DirectActionData("Test", -4, 0, 0));
				CombatController.AddDirectAction(knight, hexer, new DirectActionData("Test", -1, 0, 0));
				RunQueue();
				CombatController.AddDeathAction(goblin);
				CombatController.AddDeathAction(goblin);
				Assert.Equal(1, CombatController.PendingActionsCount);
				RunQueue();
			}
			finally
			{
				CombatEvents.OnUnitHasDied -= onDied;
			}

			Assert.Equal(new ICombatObject[] { spider, hexer }, died);
			Assert.False(spider.IsValidTarget);
			Assert.False(goblin.IsValidTarget);
			Assert.DoesNotContain(spider, UnitController.GetUnits());
			Assert.DoesNotContain(goblin, UnitController.GetUnits());
			Assert.False(DungeonController.GetSquareScript(3, 2).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(2, 6).IsOccupied);
			// The hexer's curse has set the mage aflame. She is at 4, and the next tick burns 1
			// more. The spiderling's GameObject is destroyed within six seconds.
			Assert.Equal(4, mage.CurrentHealth);
			UnitController.Instance.TickStatusEffects();
			RunQueue();
			Assert.Equal(3, mage.CurrentHealth);
			Assert.True(Scene.RunUntil(() => spider == null, 6f));
		}

		/// <summary>
		/// The troll regenerates at round start and hardens when hit, the cleric's vigil heals at round end, the
		/// knight's defiance answers his red die; each special face makes its owner's ability castable.
		/// </summary>
		[Fact]
		public void PassiveAbilitiesTriggerByTypeAndAssignedDiceGiveTheirEffectsUntilTheRoundReset()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), mage = At(4, 1), troll = Spawn("Cave Troll (enemy-cave-troll)", 2, 3);
			// The troll is down 5 and the knight is at 8 − 4 = 4. The round-start trigger queues
			// only the troll's regeneration. With the round-end trigger the knight reaches 5. His
			// strike leaves the troll at 2 and raises its armour and power to 1 each.
			troll.DirectHealthChange(-5);
			knight.DirectHealthChange(-4);
			UnitController.Instance.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundStart);
			Assert.Equal(1, CombatController.PendingActionsCount);
			RunQueue();
			UnitController.Instance.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundEnd);
			Use(knight, knight.StandardAttack.GetFirst(), 2, 3);
			RunQueue();
			Assert.Equal(new[] { 2, 5, 1, 1 }, new[] { troll.CurrentHealth, knight.CurrentHealth, troll.CurrentArmor, troll.Status.PowerModification });

			var assigned = new List<ActionDiceFace>();
			CEUnitWasAssignedActionDice onAssigned = (unit, face) => assigned.Add(face);
			CombatEvents.OnUnitWasAssignedActionDice += onAssigned;
			try
			{
				// Each newly assigned die replaces the previous one's bonus. First power is 2.
				// Then block is 1 with power back at 0. Then movement is 3 + 2 = 5 with block back
				// at 0.
				knight.AssignActionDice(ActionDiceFace.PowerBonusX2);
				Assert.Equal(2, knight.Status.PowerModification);
				knight.AssignActionDice(ActionDiceFace.BlockBonus);
				Assert.Equal(new[] { 0, 1 }, new[] { knight.Status.PowerModification, knight.BlockAmount });
				knight.AssignActionDice(ActionDiceFace.MovementBonusX2);
				Assert.Equal(new[] { 0, 5 }, new[] { knight.BlockAmount, knight.MovementRange });
				Assert.DoesNotContain(knight.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == "Shield Bash");
				Assert.Equal(0, CombatController.PendingActionsCount);
				// The red face makes Shield Bash castable and queues one action. After the HealX2
				// face the queue leaves the knight at 5 + 2 = 7 health, aggro 2 and block 1.
				knight.AssignActionDice(ActionDiceFace.RedSpecial);
				Assert.Contains(knight.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == "Shield Bash");
				Assert.Equal(1, CombatController.PendingActionsCount);
				knight.AssignActionDice(ActionDiceFace.HealX2);
				RunQueue();
				Assert.Equal(new[] { 7, 2, 1 }, new[] { knight.CurrentHealth, knight.CurrentAggro, knight.BlockAmount });
				knight.AssignActionDice(ActionDiceFace.BlockBonusX2);
			}
			finally
			{
				CombatEvents.OnUnitWasAssignedActionDice -= onAssigned;
			}
			Assert.Equal(new[] { ActionDiceFace.PowerBonusX2, ActionDiceFace.BlockBonus, ActionDiceFace.MovementBonusX2, ActionDiceFace.RedSpecial, ActionDiceFace.HealX2, ActionDiceFace.BlockBonusX2 }, assigned);

			knight.DirectArmorChange(-2);
			// The turn reset clears the assigned die, and the test expects block 1 and armour back
			// at 2 despite the −2 armour change.
			UnitController.ResetTurnPropertiesForAllUnits();
			Assert.Equal(ActionDiceFace.None, knight.AssignedDice);
			Assert.Equal(new[] { 1, 2 }, new[] { knight.BlockAmount, knight.CurrentArmor });

			UnitScript hexer = Spawn("Goblin Hexer (enemy-goblin-hexer)", 5, 2), cutthroat = Spawn("Goblin Cutthroat (enemy-goblin-cutthroat)", 6, 2);
			// Each unit's die has the face, and that face activates a named OnCast ability that
			// was not active before.
			foreach (var (unit, face, name) in new[] { (knight, ActionDiceFace.MeleeBonus, "Cleave"), (mage, ActionDiceFace.GreenSpecial, "Frost Nova"), (cleric, ActionDiceFace.BlueSpecial, "Sanctify"),
				(troll, ActionDiceFace.WildSpecial, "Chain Grab"), (hexer, ActionDiceFace.MagicBonus, "Withering Curse"), (cutthroat, ActionDiceFace.RangedBonus, "Shadow Step") })
			{
				Assert.Contains(face, unit.GetDiceData().DieFaces);
				Assert.DoesNotContain(unit.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == name);
				unit.AssignActionDice(face);
				Assert.Contains(unit.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == name);
			}
		}

		/// <summary>
		/// Round one with only a cave troll (the boss) and a hexer at 1 health acting: the troll flanks the
		/// weakened knight from the square farthest from its allies and slams every hero around it; the hexer
		/// sits out of reach of the knight and hexes the mage, the weakest it reaches.
		/// </summary>
		[Fact]
		public void TheBossFlanksAndSlamsAndAWoundedHexerSitsAndHexesByTheirShippedAI()
		{
			UnitScript troll = null, hexer = null;
			// The handler acts only in round one. At RoundStart it places and wounds the troll and
			// hexer, wounds the knight, and completes activation for every other unit and the
			// spawn point, so only these two act. At PrimaryActionPhase it removes buffs, gives
			// every unit a Skull die and lowers its aggro by 9.
			GameStateChanged arrange = state => {
				if (GameController.Instance.RoundCount != 1)
					return;
				if (state == GameStateID.RoundStart) {
					troll = Spawn("Cave Troll (enemy-cave-troll)", 3, 3);
					hexer = Spawn("Goblin Hexer (enemy-goblin-hexer)", 6, 2);
					hexer.DirectHealthChange(-3);
					At(2, 1).DirectHealthChange(-4);
					UnitController.GetUnits().Except(new[] { troll, hexer }).Cast<CombatObject>().Concat(SpawnPointController.Instance.GetAllSpawnPoints()).ToList().ForEach(obj => obj.ActivationComplete());
				} else if (state == GameStateID.PrimaryActionPhase) {
					foreach (UnitScript unit in UnitController.GetUnits()) {
						unit.Status.RemoveAllBuffs();
						unit.AssignActionDice(ActionDiceFace.Skull);
						unit.AdjustAggro(-9);
					}
				}
			};
			Scene.Load();
			GameController.OnGameStateChanged += arrange;
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.RoundEnd));

			// The troll ends beside the knight on (2,2), and the hexer stays on (6,2). The slam
			// leaves the knight with armour 1 and the cleric with 0, and the hex leaves the mage
			// at 4 health and power −1.
			Assert.Equal(new[] { P(2, 2), P(6, 2) }, new[] { troll.GridPoint, hexer.GridPoint });
			Assert.Equal(new[] { 1, 0, 4, -1 }, new[] { At(2, 1).CurrentArmor, At(3, 1).CurrentArmor, At(4, 1).CurrentHealth, At(4, 1).Status.PowerModification });
		}

		#region Helpers

		private static GridPoint P(int x, int y)
		{
			return new GridPoint(x, y);
		}

		private static UnitScript At(int x, int y)
		{
			return (UnitScript)DungeonController.GetSquareScript(x, y).OccupyingObject;
		}

		/// <summary>Max health, max armour, power, movement and block.</summary>
		private static int[] Stats(UnitScript unit)
		{
			return new[] { unit.MaxHealth, unit.MaxArmor, unit.Status.PowerModification, unit.MovementRange, unit.BlockAmount };
		}

		private static IStatusEffect Effect(StatusEffectID id, int power = 1, int duration = 1, StatusEffectID subcatagory = StatusEffectID.None)
		{
			// Effects made here have no source unit.
			return StatusEffectFactory.CreateStatusEffect(null, id, power, duration, subcatagory);
		}

		/// <summary>The unit's own ability of that name, built from its data.</summary>
		private static IAbilityComponent Component(UnitScript unit, string abilityName)
		{
			// Takes the first ability of that name and its first component, and throws if the unit
			// has none.
			return unit.GetAllAbilities().First(ability => ability.Name == abilityName).GetFirst();
		}

		private static IAbilityComponent Shipped(string abilityName)
		{
			// Wraps the asset from Resources/Abilities in a new Ability that is not taken from any
			// unit.
			return new Ability(Resources.Load<AbilityData>("Abilities/" + abilityName)).GetFirst();
		}

		private static UnitScript Spawn(string kind, int x, int y)
		{
			return UnitController.Instance.SpawnEnemy(Resources.Load<EnemySummaryData>("Enemy Assets/Enemy Summaries/" + kind), Allegiance.Consul, DungeonController.GetSquareScript(x, y));
		}

		/// <summary>The squares and modifiers of the component aimed from one square at another.</summary>
		private static IEnumerable<(int, int, int)> Zone(GridPoint from, GridPoint to, IAbilityComponent component)
		{
			// Each tuple's third item is the square's modifier.
			return GridZoneController.GetDamageZone(from, to, component).Select(point => (point.x, point.y, point.value));
		}

		private static void Use(ICombatObject source, IAbilityComponent component, int x, int y)
		{
			// The zone is computed from the source's square at queue time, not from where an
			// earlier queued action may have moved it.
			CombatController.AddAbilityAction(source, component, DungeonController.GetSquareScript(x, y), GridZoneController.GetDamageZoneGridPoints(source.GridPoint, P(x, y), component));
		}

		private static void RunQueue()
		{
			// Allows up to 30 s of game time for the queue's completion callback; the test fails
			// otherwise.
			bool finished = false;
			CombatController.RunCombatQueue(() => finished = true);
			Assert.True(Scene.RunUntil(() => finished, 30f));
		}

		#endregion
	}
}
