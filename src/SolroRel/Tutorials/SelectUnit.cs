/*
 * Tutorial slide that completes when the player selects the hero matching the configured summary
 * data. Activate caches that unit, turns off input cascade and subscribes to selection events.
 * Hover updates record whether the cursor is over the hero, and a primary click while hovering
 * selects the cached unit directly.
 */
using UnityEngine;
using System.Linq;
using SolroRel.Units;
using CharacterData.Hero;

namespace SolroRel.Tutorials
{
    public class SelectUnit : TutorialSlide
    {
        [SerializeField, Header("Select Unit Properties")]
        private HeroSummaryData _heroSummaryData;
        private ICombatObject _targetUnit;

        bool _mouseOverTargetUnit;

        public override void Activate()
        {
            // Guard against subscribing to the selection event twice.
            if (active)
            {
                return;
            }

            base.Activate();

            allowInputCascade = false;

            // First unit whose UniqueID equals the hero identifier, or null when none matches.
            _targetUnit = UnitController.GetUnits().FirstOrDefault(unit => unit.UniqueID.Equals(_heroSummaryData.Identifier));

            if (_targetUnit == null)
            {
                Debug.LogWarning($"Warning! {name} could not find unit matching the name of {_heroSummaryData.DefaultName}, meaning the tutorial can't be completed!.");
            }

            SelectionController.OnUnitSelected += OnUnitSelected;
        }

        public override void Deactivate()
        {
            base.Deactivate();

            SelectionController.OnUnitSelected -= OnUnitSelected;
        }

        void OnUnitSelected(ICombatObject combatObject)
        {
            // Only valid targets that are unit scripts count; other selected combat objects are
            // ignored.
            if (combatObject == null || !combatObject.IsValidTarget || !(combatObject is IUnitScript)) 
            {
                return;
            }

            // Check if the identifier of the chosen hero matches this tutorial's unit criteria
            if (_heroSummaryData.Identifier.Equals(combatObject.UniqueID))
            {
                Completed();
            }
        }

        public override void UpdateMouseOverSquare(ISquareScript squareScript)
        {
            if (squareScript == null)
            {
                return;
            }

            // Reset on each non-null square, so moving off the hero clears the flag. A null square
            // keeps the previous value.
            _mouseOverTargetUnit = false;

            if (squareScript.IsOccupiedByUnit && squareScript.OccupyingObject.UniqueID.Equals(_heroSummaryData.Identifier))
            {
                _mouseOverTargetUnit = true;
            }
        }

        public override void MousePrimaryPressed()
        {
            if (_mouseOverTargetUnit)
            {
                // Selects the unit cached in Activate, not the hovered one. That unit stays null
                // if the lookup found no match.
                SelectionController.SelectUnit(_targetUnit, true);
            } 
        }
    }
}
