/*
 * Fires the tutorial trigger when a unit of hero allegiance receives damage while active. With
 * deactivateWhenTriggered off, it fires again on each later hit.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    public class HeroTookDamageTrigger : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            CombatEvents.OnUnitReceivedDamage += OnUnitReceivedDamage;
        }

        public override void Deactivate()
        {
            _active = false;
            CombatEvents.OnUnitReceivedDamage -= OnUnitReceivedDamage;
        }

        void OnUnitReceivedDamage(ICombatObject combatObject)
        {
            // Null units from the damage event are ignored.
            if (combatObject == null) return;
            if (combatObject.Allegiance == Allegiance.Heroes)
            {
                Trigger();
            }
        }
    }
}
