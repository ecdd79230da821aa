/*
 * Fires the tutorial trigger when the game controller reports that the dice phase was skipped,
 * subscribing to that static event only while active.
 */
using UnityEngine;

namespace SolroRel.Tutorials
{
    public class SkippedDicePhaseTrigger : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            GameController.OnSkippedDicePhase += OnSkippedDicePhase;
        }

        public override void Deactivate()
        {
            _active = false;
            GameController.OnSkippedDicePhase -= OnSkippedDicePhase;
        }

        void OnSkippedDicePhase()
        {
            Trigger();
        }
    }
}
