/*
 * Declares what a unit reads from its data: name and title, rank, health, armor, movement,
 * portrait, standard attack, abilities by trigger, dice and the AI target and action lists.
 * HeroData feeds its base UnitData with UnitRank.Hero and stats from one crystal level.
 */
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.AI;
using SolroRel.DiceSystem;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// A unit's data for one encounter, built from its assets; only CurrentHealth changes.
    /// </summary>
    public interface IUnitData
    {
        string Name { get; }
        string DefaultName { get; }
        string UnitTitle { get; }
        /// <summary>
        /// Unit.IUnitData is a different interface from this one despite the shared name.
        /// </summary>
        Unit.IUnitData BaseUnitData { get; }
        UnitRank Rank { get; }

        int CurrentHealth { get; set; }
        int HealthTotal { get; }
        int ArmorBase { get; }
        int MovementAmount { get; }

        Sprite UnitPortrait { get; }
        IAbility StandardAttack { get; }

        List<CharacterData.AITarget> OffensiveTargets { get; }
        List<CharacterData.AITarget> DefensiveTargets { get; }
        List<CharacterData.AITarget> NeutralTargets { get; }
        List<IAgentAction> MoveActions { get; }
        List<IAgentAction> AimedActions { get; }

        IActionDiceData GetDiceData();
        List<IAbility> GetAbilities(AbilityTriggerType triggerType);
        List<IAbility> GetAllAbilities();
    }
}
