/*
 * Fires the tutorial trigger when any unit of hero allegiance dies, through the static combat
 * death event while the trigger is active.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    public class HeroDeathTrigger : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            CombatEvents.OnUnitHasDied += OnUnitHasDied;
        }

        public override void Deactivate()
        {
            _active = false;
            CombatEvents.OnUnitHasDied -= OnUnitHasDied;
        }

        void OnUnitHasDied(ICombatObject combatObject)
        {
            if (combatObject == null) return;
            // Any hero's death matches; no particular hero is checked.
            if (combatObject.Allegiance == Allegiance.Heroes)
            {
                Trigger();
            }
        }
    }
}
