using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// Fires when a hero-allegiance unit is assigned action dice.
    /// </summary>
    public class HeroWasAssignedDiceTrigger : GenericTrigger
    {
        [Header("Target Dice Type")]
        [SerializeField]
        private ActionDiceFace _targetDiceFace;

        public override void Activate()
        {
            CombatEvents.OnUnitWasAssignedActionDice += OnUnitWasAssignedActionDice;
        }

        public override void Deactivate()
        {
            CombatEvents.OnUnitWasAssignedActionDice -= OnUnitWasAssignedActionDice;
        }

        /// <summary>
        /// _targetDiceFace is not compared, so any face fires the trigger.
        /// </summary>
        void OnUnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice)
        {
            if (combatObject == null) return;
            if (combatObject.Allegiance == Allegiance.Heroes)
            {
                Trigger();
            }
        }
    }
}
