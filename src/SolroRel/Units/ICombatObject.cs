using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.UnitGroups;

namespace SolroRel.Units
{
    /// <summary>
    /// Anything on the board that takes part in combat: units and spawn points.
    /// </summary>
    public interface ICombatObject
    {
        string Name { get; }
        string UniqueID { get; }
        Allegiance Allegiance { get; }
        ISquareScript CurrentSquare { get; }
        GridPoint GridPoint { get; }
        /// <summary>
        /// False once the object has died or been removed from the game.
        /// </summary>
        bool IsValidTarget { get; }
        StatusEffectsHost Status { get; }
        UnitGroup UnitGroup { get; }
        ActionDiceFace AssignedDice { get; }

        void AssignActionDice(ActionDiceFace newActionDice);
        void DirectHealthChange(int amount);
        void DirectArmorChange(int amount);
        CombatActionData GenerateAttackData(IAbilityComponent abilityComponent);
        void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction);
        void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData);
        void Death();
    }
}
