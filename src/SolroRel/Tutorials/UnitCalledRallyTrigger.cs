/*
 * Fires the tutorial trigger when any unit calls a rally, whatever its allegiance, through the
 * static combat event while active.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    public class UnitCalledRallyTrigger : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            CombatEvents.OnUnitCalledRally += OnUnitCalledRally;
        }

        public override void Deactivate()
        {
            _active = false;
            CombatEvents.OnUnitCalledRally -= OnUnitCalledRally;
        }

        void OnUnitCalledRally(ICombatObject combatObject)
        {
            // Only null units are filtered out.
            if (combatObject == null) return;

            Trigger();
        }
    }
}
