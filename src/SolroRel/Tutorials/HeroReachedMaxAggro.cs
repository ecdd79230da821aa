/*
 * Fires the tutorial trigger when a unit of hero rank reports an aggro value of exactly 9, through
 * the static aggro-gain event while active.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    public class HeroReachedMaxAggro : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            CombatEvents.OnUnitGainedAggro += OnUnitGainedAggro;
        }

        public override void Deactivate()
        {
            _active = false;
            CombatEvents.OnUnitGainedAggro -= OnUnitGainedAggro;
        }

        void OnUnitGainedAggro(IUnitScript unitScript, int currentAggro)
        {
            if (unitScript == null || unitScript.Rank != UnitRank.Hero)
            {
                return;
            }

            // Equality only: an event reporting 10 does not fire, and neither does 8.
            if (currentAggro == 9)
            {
                Trigger();
            }        
        }
    }
}
