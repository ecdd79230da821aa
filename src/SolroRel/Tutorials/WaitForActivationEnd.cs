using UnityEngine;
using SolroRel.CombatEvent;
using SolroRel.Units;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// Slide that completes when any unit, of either side, ends its activation.
    /// </summary>
    public class WaitForActivationEnd : TutorialSlide
    {
        public override void Activate()
        {
            if (active)
            {
                return;
            }

            base.Activate();

            // Set allow input cascade - the player should be free to do whatever they want after the slide has been confirmed. Input the event that happens at the end of the activation to complete the tutorial
            allowInputCascade = true;

            CombatEvents.OnUnitEndedActivation += OnUnitEndedActivation;
        }

        public override void Deactivate()
        {
            base.Deactivate();

            CombatEvents.OnUnitEndedActivation -= OnUnitEndedActivation;
        }

        /// <summary>
        /// No check on which unit ended, so an enemy activation also completes the slide.
        /// </summary>
        void OnUnitEndedActivation(ICombatObject combatObject)
        {
            Completed();
        }
    }
}
