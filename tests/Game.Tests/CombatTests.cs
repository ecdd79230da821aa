using System;
using System.Collections.Generic;
using System.Linq;
using CharacterData.Ability;
using CharacterData.AbilityComponent;
using CharacterData.AreaEffect;
using CharacterData.Effects;
using CharacterData.Enemy;
using Encounter;
using Host;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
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

		[Fact]
		public void AnAreaAbilityHitsEveryEnemyInItsPatternEachWithItsOwnStatusEffect()
		{
			BoardTests.LoadBoard();
			IAbilityComponent venomBurst = Component("Venom Burst", AbilityType.Offensive, 1, ValidTargets.Enemies, data =>
			{
				data.OrthogonalAreaEffect = Cross();
				data.SpecialProperties = SpecialProperties.IgnoreArmor;
				data.StatusEffectsTarget.Add(new StatusEffectData(StatusEffectID.Poison, 1, 2, StatusEffectID.None));
			});

			Assert.Equal(AreaEffectType.Custom, venomBurst.AreaEffectType);
			Assert.Equal(new[] { P(3, 6), P(4, 6), P(2, 6), P(3, 7), P(3, 5) }, GridZoneController.GetDamageZoneGridPoints(P(3, 6), venomBurst));
			Assert.Equal(new[] { P(0, 1), P(1, 1), P(0, 2) }, GridZoneController.GetDamageZoneGridPoints(P(0, 1), venomBurst));

			UnitScript knight = At(2, 1), goblin = At(2, 6), archer = At(3, 7), otherGoblin = At(5, 6);
			Use(knight, venomBurst, 3, 6);
			RunQueue();
			Assert.Equal(new[] { 2, 1, 3 }, new[] { goblin.CurrentHealth, archer.CurrentHealth, otherGoblin.CurrentHealth });

			goblin.CompletedAbilityAction();
			Assert.Equal(1, CombatController.PendingActionsCount);
			RunQueue();
			Assert.Equal(new[] { 1, 1 }, new[] { goblin.CurrentHealth, archer.CurrentHealth });
		}

		[Fact]
		public void TheQueuePlaysItsActionsWithTheirDelaysThenCallsEveryWaitingCallbackOnce()
		{
			BoardTests.LoadBoard();
			int calls = 0;
			CombatController.RunCombatQueue(() => calls++);
			Assert.Equal(1, calls);

			CombatController.AddWaitAction(1f);
			CombatController.AddWaitAction(0.5f);
			Assert.Equal(2, CombatController.PendingActionsCount);
			Assert.False(CombatController.InProgress);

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
			Assert.Equal(10, knight.CurrentHealth);
			Assert.Equal(new[] { 10, 1, 1, 4, 1 }, Stats(knight));

			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 10, 1, -1, 5, 0 }, Stats(knight));
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 8, 2, -1, 5, 0 }, Stats(knight));
			UnitController.Instance.TickStatusEffects();
			Assert.Equal(new[] { 8, 2, 0, 5, 0 }, Stats(knight));

			UnitController.ResetTurnPropertiesForAllUnits();
			Assert.Equal(3, knight.MovementRange);
		}

		[Fact]
		public void ImmunityCureRemedyDispelAndClearRemoveTheirKindOfEffectAndAggroIsCapped()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1);
			StatusEffectsHost status = knight.Status;
			status.ApplyStatusEffect(Effect(StatusEffectID.Weaken, 1, 5));
			status.ApplyStatusEffect(Effect(StatusEffectID.Slow, 1, 5));
			status.ApplyStatusEffect(Effect(StatusEffectID.Enpower, 2, 5));
			status.ApplyStatusEffect(Effect(StatusEffectID.Hasten, 1, 5));
			Assert.Equal(new[] { 1, 3 }, new[] { status.PowerModification, knight.MovementRange });

			status.ApplyStatusEffect(Effect(StatusEffectID.Immune, 1, 5, StatusEffectID.Weaken));
			status.ApplyStatusEffect(Effect(StatusEffectID.Weaken, 1, 5));
			Assert.Equal(2, status.PowerModification);

			status.ApplyStatusEffect(Effect(StatusEffectID.Cure, 1, 1, StatusEffectID.Slow));
			status.ApplyStatusEffect(Effect(StatusEffectID.Break, 1, 5));
			Assert.Equal(new[] { 4, 1 }, new[] { knight.MovementRange, knight.MaxArmor });

			status.ApplyStatusEffect(Effect(StatusEffectID.Remedy));
			Assert.Equal(new[] { 2, 4, 2 }, new[] { status.PowerModification, knight.MovementRange, knight.MaxArmor });

			status.ApplyStatusEffect(Effect(StatusEffectID.Slow, 1, 5));
			status.ApplyStatusEffect(Effect(StatusEffectID.Dispel));
			status.ApplyStatusEffect(Effect(StatusEffectID.Weaken, 1, 5));
			Assert.Equal(new[] { -1, 2 }, new[] { status.PowerModification, knight.MovementRange });

			status.ApplyStatusEffect(Effect(StatusEffectID.Enpower, 3, 5));
			status.ApplyStatusEffect(Effect(StatusEffectID.Clear));
			Assert.Equal(new[] { 0, 3 }, new[] { status.PowerModification, knight.MovementRange });

			var aggroEvents = new List<int>();
			CEUnitGainedAggro onAggro = (unit, aggro) => aggroEvents.Add(aggro);
			CombatEvents.OnUnitGainedAggro += onAggro;
			try
			{
				status.ApplyStatusEffect(Effect(StatusEffectID.Aggro, 4));
				status.ApplyStatusEffect(Effect(StatusEffectID.Aggro, 7));
			}
			finally
			{
				CombatEvents.OnUnitGainedAggro -= onAggro;
			}
			Assert.Equal(new[] { 4, 9 }, aggroEvents);
			Assert.Equal(9, knight.CurrentAggro);
		}

		[Fact]
		public void MoveActionRoundAndApplyTriggeredEffectsQueueDirectActionsPastBlockAndArmour()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), goblin = At(2, 6);
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Block, 3, 5));

			knight.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(goblin, StatusEffectID.Bleed, 1, 3));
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
			Assert.Equal(5, CombatController.PendingActionsCount);
			RunQueue();
			Assert.Equal(new[] { 3, 2, 2 }, new[] { knight.CurrentHealth, knight.CurrentArmor, knight.MovementRange });

			UnitController.Instance.TickStatusEffects();
			Assert.Equal(0, CombatController.PendingActionsCount);
			knight.Status.ApplyStatusEffect(Effect(StatusEffectID.Heal, 2));
			RunQueue();
			Assert.Equal(5, knight.CurrentHealth);
		}

		[Fact]
		public void PhysicalEffectsMoveUnitsBetweenSquaresAndAnnounceEachEntry()
		{
			BoardTests.LoadBoard();
			UnitScript knight = At(2, 1), cleric = At(3, 1), mage = At(4, 1), goblin = At(2, 6), archer = At(3, 7);
			UnitScript[] moved = { knight, goblin, archer, mage, cleric };
			var entered = new List<ICombatObject>();
			CEUnitEnteredSquare onEntered = (unit, square) => entered.Add(unit);
			CombatEvents.OnUnitEnteredSquare += onEntered;
			try
			{
				Use(knight, Physical(PhysicalEffectID.Leap, 0), 2, 5);
				Use(knight, Component(knight, "Shield Bash"), 2, 6);
				Use(knight, Physical(PhysicalEffectID.Pull, 2), 3, 7);
				Use(cleric, Physical(PhysicalEffectID.Teleport, 0), 6, 2);
				Use(cleric, Physical(PhysicalEffectID.Teleport, 0), 3, 6);
				Use(mage, Physical(PhysicalEffectID.Swap, 0), 3, 6);
				RunQueue();
				Assert.True(Scene.RunUntil(() => moved.All(unit => unit.WorldPos == unit.CurrentSquare.WorldPos), 0.5f));
			}
			finally
			{
				CombatEvents.OnUnitEnteredSquare -= onEntered;
			}

			Assert.Equal(new[] { P(2, 5), P(2, 7), P(4, 1), P(3, 6), P(6, 2) }, moved.Select(unit => unit.GridPoint));
			Assert.All(moved, unit => Assert.Same(unit, unit.CurrentSquare.OccupyingObject));
			Assert.False(DungeonController.GetSquareScript(2, 1).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(3, 1).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(3, 7).IsOccupied);
			Assert.Equal(2, goblin.CurrentHealth);
			Assert.Equal(new ICombatObject[] { knight, goblin, archer, cleric, mage, archer }, entered);
		}

		[Fact]
		public void FireLeftOnSquaresBurnsWhoeverStandsThereEachRoundUntilItRunsOut()
		{
			BoardTests.LoadBoard();
			UnitScript mage = At(4, 1), goblin = At(5, 6);
			IAbilityComponent firebolt = Component(mage, "Firebolt");
			goblin.Status.ApplyStatusEffect(Effect(StatusEffectID.Toughen, 2, 9));
			Use(mage, firebolt, 5, 6);
			Use(mage, firebolt, 4, 4);
			RunQueue();
			Assert.Equal(4, goblin.CurrentHealth);
			Assert.Equal("Fire1", DungeonController.GetSquareScript(5, 6).CurrentTileEffect.Name);
			Assert.NotNull(DungeonController.GetSquareScript(4, 4).CurrentTileEffect);

			TileEffectsController.UpdateTileEffects();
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

		[Fact]
		public void ASummonedUnitDiesOnceIsRemovedFromTheBoardAndTriggersItsOnDeathAbility()
		{
			Engine.Reset();
			EnemyUnitData spiderling = Resources.Load<EnemyUnitData>("Enemy Assets/Enemy Data/Spiderling (enemy-spiderling)");
			AbilityData deathThroes = Data("Death Throes", AbilityType.Offensive, 1, ValidTargets.Enemies, data =>
			{
				data.OrthogonalAreaEffect = Cross();
				data.SpecialProperties = SpecialProperties.IgnoreArmor;
			}, AbilityTriggerType.OnDeath);
			GameScene.Set(spiderling, "_abilities", spiderling.Abilities.Cast<AbilityData>().Append(deathThroes).ToList());
			Program.Start(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));

			UnitScript knight = At(2, 1), cleric = At(3, 1), goblin = At(2, 6);
			IAbilityComponent summon = new Ability(Resources.Load<AbilityData>("Abilities/Summon Spiderling")).GetFirst();
			CombatController.AddAbilityAction(goblin, summon, DungeonController.GetSquareScript(3, 2), new List<GridPoint> { P(3, 1), P(3, 2) });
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
				CombatController.AddDirectAction(knight, spider, new DirectActionData("Test", -1, 0, 0));
				CombatController.AddDirectAction(knight, spider, new DirectActionData("Test", -1, 0, 0));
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

			Assert.Equal(new ICombatObject[] { spider }, died);
			Assert.False(spider.IsValidTarget);
			Assert.False(goblin.IsValidTarget);
			Assert.DoesNotContain(spider, UnitController.GetUnits());
			Assert.DoesNotContain(goblin, UnitController.GetUnits());
			Assert.False(DungeonController.GetSquareScript(3, 2).IsOccupied);
			Assert.False(DungeonController.GetSquareScript(2, 6).IsOccupied);
			Assert.Equal(5, cleric.CurrentHealth);
			Assert.True(Scene.RunUntil(() => spider == null, 6f));
			GC.KeepAlive(spiderling);
		}

		[Fact]
		public void PassiveAbilitiesTriggerByTypeAndAssignedDiceGiveTheirEffectsUntilTheRoundReset()
		{
			Engine.Reset();
			EnemyUnitData goblinData = Resources.Load<EnemyUnitData>("Enemy Assets/Enemy Data/Goblin (enemy-goblin)");
			AbilityData regrowth = Data("Regrowth", AbilityType.Supportive, 1, ValidTargets.Self, null, AbilityTriggerType.OnRoundStart);
			AbilityData bloodlust = Data("Bloodlust", AbilityType.Supportive, 1, ValidTargets.Self, null, AbilityTriggerType.OnAssign, ActionDiceFace.Skull);
			GameScene.Set(goblinData, "_abilities", goblinData.Abilities.Cast<AbilityData>().Append(regrowth).Append(bloodlust).ToList());
			Program.Start(true);
			Assert.True(Scene.RunUntil(() => GameController.CurrentGameStateID == GameStateID.HeroFormationSetup, 10f));

			UnitScript knight = At(2, 1), goblin = At(2, 6), otherGoblin = At(5, 6);
			goblin.DirectHealthChange(-2);
			UnitController.Instance.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundEnd);
			Assert.Equal(0, CombatController.PendingActionsCount);
			UnitController.Instance.TriggerAbilitiesOfTriggerType(AbilityTriggerType.OnRoundStart);
			Assert.Equal(2, CombatController.PendingActionsCount);
			RunQueue();
			Assert.Equal(new[] { 2, 3 }, new[] { goblin.CurrentHealth, otherGoblin.CurrentHealth });
			goblin.AssignActionDice(ActionDiceFace.MovementBonus);
			Assert.Equal(0, CombatController.PendingActionsCount);
			goblin.AssignActionDice(ActionDiceFace.Skull);
			Assert.Equal(1, CombatController.PendingActionsCount);
			RunQueue();
			Assert.Equal(3, goblin.CurrentHealth);

			var assigned = new List<ActionDiceFace>();
			CEUnitWasAssignedActionDice onAssigned = (unit, face) => assigned.Add(face);
			CombatEvents.OnUnitWasAssignedActionDice += onAssigned;
			try
			{
				knight.AssignActionDice(ActionDiceFace.PowerBonusX2);
				Assert.Equal(2, knight.Status.PowerModification);
				knight.AssignActionDice(ActionDiceFace.BlockBonus);
				Assert.Equal(new[] { 0, 1 }, new[] { knight.Status.PowerModification, knight.BlockAmount });
				knight.AssignActionDice(ActionDiceFace.MovementBonusX2);
				Assert.Equal(new[] { 0, 5 }, new[] { knight.BlockAmount, knight.MovementRange });
				Assert.DoesNotContain(knight.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == "Shield Bash");
				knight.AssignActionDice(ActionDiceFace.RedSpecial);
				Assert.Contains(knight.GetActiveAbilities(AbilityTriggerType.OnCast), ability => ability.Name == "Shield Bash");
				knight.DirectHealthChange(-4);
				knight.AssignActionDice(ActionDiceFace.HealX2);
				RunQueue();
				Assert.Equal(6, knight.CurrentHealth);
				knight.AssignActionDice(ActionDiceFace.BlockBonusX2);
			}
			finally
			{
				CombatEvents.OnUnitWasAssignedActionDice -= onAssigned;
			}
			Assert.Equal(new[] { ActionDiceFace.PowerBonusX2, ActionDiceFace.BlockBonus, ActionDiceFace.MovementBonusX2, ActionDiceFace.RedSpecial, ActionDiceFace.HealX2, ActionDiceFace.BlockBonusX2 }, assigned);

			knight.DirectArmorChange(-2);
			UnitController.ResetTurnPropertiesForAllUnits();
			Assert.Equal(ActionDiceFace.None, knight.AssignedDice);
			Assert.Equal(new[] { 0, 2 }, new[] { knight.BlockAmount, knight.CurrentArmor });
			GC.KeepAlive(goblinData);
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
			return StatusEffectFactory.CreateStatusEffect(null, id, power, duration, subcatagory);
		}

		/// <summary>The unit's own ability of that name, built from its data.</summary>
		private static IAbilityComponent Component(UnitScript unit, string abilityName)
		{
			return unit.GetAllAbilities().First(ability => ability.Name == abilityName).GetFirst();
		}

		private static IAbilityComponent Component(string name, AbilityType type, int power, ValidTargets validTargets, Action<AbilityComponentData> setup)
		{
			return new Ability(Data(name, type, power, validTargets, setup)).GetFirst();
		}

		private static IAbilityComponent Physical(PhysicalEffectID id, int power)
		{
			return Component(id.ToString(), AbilityType.Supportive, 0, 0, data => data.PhysicalEffects.Add(new PhysicalEffectData(id, power)));
		}

		private static AreaEffectData Cross()
		{
			AreaEffectData cross = ScriptableObject.CreateInstance<AreaEffectData>();
			cross.SetWidthRadius(1);
			cross.SetHeightRadius(1);
			foreach (GridPoint point in new[] { P(0, 0), P(1, 0), P(-1, 0), P(0, 1), P(0, -1) })
				cross.RegisterTileData(new AreaEffectTileData((short)point.x, (short)point.y));
			return cross;
		}

		/// <summary>A one-component ability asset, as the editor would make it.</summary>
		private static AbilityData Data(string name, AbilityType type, int power, ValidTargets validTargets, Action<AbilityComponentData> setup,
			AbilityTriggerType triggerType = AbilityTriggerType.OnCast, ActionDiceFace castingRequirement = ActionDiceFace.None)
		{
			AbilityComponentData component = ScriptableObject.CreateInstance<AbilityComponentData>();
			component.Name = name;
			component.Type = type;
			component.Power = (short)power;
			component.ValidTargets = validTargets;
			// A serialized asset always has its lists; these getters create them.
			_ = component.StatusEffectsTarget.Count + component.StatusEffectsSelf.Count + component.TileEffects.Count + component.PhysicalEffects.Count + component.SpawnEffects.Count;
			if (setup != null)
				setup(component);

			AbilityData ability = ScriptableObject.CreateInstance<AbilityData>();
			ability.Name = name;
			ability.TriggerType = triggerType;
			ability.CastingRequirement = castingRequirement;
			ability.AbilityComponents.Add(component);
			return ability;
		}

		private static void Use(ICombatObject source, IAbilityComponent component, int x, int y)
		{
			CombatController.AddAbilityAction(source, component, DungeonController.GetSquareScript(x, y), GridZoneController.GetDamageZoneGridPoints(P(x, y), component));
		}

		private static void RunQueue()
		{
			bool finished = false;
			CombatController.RunCombatQueue(() => finished = true);
			Assert.True(Scene.RunUntil(() => finished, 30f));
		}

		#endregion
	}
}
