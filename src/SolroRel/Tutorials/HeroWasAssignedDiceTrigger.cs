/*
 * Subscribes in Activate, and unsubscribes in Deactivate, to the combat event raised when a unit
 * is given an action die. Each event is filtered in the handler.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// Fires when a hero-allegiance unit is assigned an action die showing _targetDiceFace.
    /// </summary>
    public class HeroWasAssignedDiceTrigger : GenericTrigger
    {
        [Header("Target Dice Type")]
        [SerializeField]
        private ActionDiceFace _targetDiceFace;

        public override void Activate()
        {
            _active = true;
            CombatEvents.OnUnitWasAssignedActionDice += OnUnitWasAssignedActionDice;
        }

        public override void Deactivate()
        {
            _active = false;
            CombatEvents.OnUnitWasAssignedActionDice -= OnUnitWasAssignedActionDice;
        }

        void OnUnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice)
        {
            // Null units are dropped before the allegiance is read.
            if (combatObject == null) return;
            // Both conditions must hold: a hero given another face, or a non-hero given this face,
            // is ignored.
            if (combatObject.Allegiance == Allegiance.Heroes && actionDice == _targetDiceFace)
            {
                Trigger();
            }
        }
    }
}
