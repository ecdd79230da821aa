/*
 * Fires the tutorial trigger when the player selects the hero matching the configured summary
 * data, listening to the selection event while active.
 */
using UnityEngine;
using SolroRel.Units;
using CharacterData.Hero;

namespace SolroRel.Tutorials
{
    public class UnitSelectedTrigger : GenericTrigger
    {
        [SerializeField, Header("Unit Selected Requirements")]
        private HeroSummaryData _heroSummaryData;

        public override void Activate()
        {
            _active = true;
            SelectionController.OnUnitSelected += OnUnitSelected;
        }

        public override void Deactivate()
        {
            _active = false;
            SelectionController.OnUnitSelected -= OnUnitSelected;
        }

        void OnUnitSelected(ICombatObject combatObject)
        {
            // Unlike SelectUnit, this does not require an IUnitScript: any valid target whose
            // UniqueID matches counts.
            if (combatObject == null || !combatObject.IsValidTarget)
            {
                return;
            }

            // Check if the identifier of the chosen hero matches this tutorial's unit criteria
            if (_heroSummaryData.Identifier.Equals(combatObject.UniqueID))
            {
                Trigger();
            }
        }
    }
}
