/*
 * Tutorial slide that completes when the configured consumable is used on the configured hero.
 * Activate preselects that hero, logs warnings when the hero or consumable cannot be found, and
 * subscribes to the consumable activation and use events. While the target consumable is active,
 * mouse indicator updates are allowed. Hovering the hero lets input cascade, and a primary press
 * or release anywhere else is forwarded as a secondary press on the current game-state input.
 */
using UnityEngine;
using System.Linq;
using SolroRel.Units;
using Loot.Consumables;
using SolroRel.ConsumableActions;
using SolroRel.UI.Menus;
using CharacterData.Hero;

namespace SolroRel.Tutorials
{
    public class UseConsumableOnUnit : TutorialSlide
    {
        [SerializeField]
        private ConsumableItemData _targetConsumableItem;
        public ConsumableItemData TargetConsumableItem { get { return _targetConsumableItem; } }

        // Checks
        private bool _targetConsumableIsActive;
        private bool _mouseOverTargetUnit;

        [SerializeField]
        private HeroSummaryData _heroSummaryData;

        public override void Activate()
        {
            // Guard against subscribing twice if Activate is called while already active.
            if (active)
            {
                return;
            }

            base.Activate();

            // Set unit as selected
            IUnitScript targetUnit = UnitController.GetUnits().FirstOrDefault(unit => unit.UniqueID.Equals(_heroSummaryData.Identifier));
            if (targetUnit != null)
            {
                SelectionController.SelectUnit(targetUnit, true);
            }
            else
            {
                Debug.LogWarning($"Warning! {name} could not find unit matching the name of {_heroSummaryData.DefaultName}.");
            }

            // Check for possible errors
            if (_targetConsumableItem == null)
            {
                Debug.LogWarning($"Warning! {name} target consumable item is null.");
            }
            else if (!BackpackMenu.Consumables.Any(consumable => consumable.BaseItemData.UniqueIdentifier.Equals(_targetConsumableItem.UniqueIdentifier)))
            {
                Debug.LogWarning($"Warning! {name} could not find consumable matching the target consumable of {_targetConsumableItem.Name}.");
            }

            ConsumableActionController.OnConsumableSetActive += OnConsumableSetActive;
            ConsumableActionController.OnConsumableWasUsed += OnConsumableWasUsed;
        }

        public override void Deactivate()
        {
            base.Deactivate();

            ConsumableActionController.OnConsumableSetActive -= OnConsumableSetActive;
            ConsumableActionController.OnConsumableWasUsed -= OnConsumableWasUsed;
        }

        void OnConsumableSetActive(ConsumableItemData activeConsumable)
        {
            Debug.Log($"Tutorial - consumable set active; {(activeConsumable != null ? activeConsumable.Name : "(null)")}");
            // Compares item data by reference. A null consumable, or any other item, gives false.
            _targetConsumableIsActive = activeConsumable == _targetConsumableItem;
            // This is the base menu flag that AllowsMouseIndicatorUpdate exposes.
            allowsMouseIndicatorUpdate = _targetConsumableIsActive;

            // Reset mouseoverTarget logic when a consumables is no longer active
            if (!allowsMouseIndicatorUpdate)
            {
                _mouseOverTargetUnit = false;
            }
        }

        void OnConsumableWasUsed(ConsumableItemData usedConsumable, IUnitScript targetUnit)
        {
            // Both the item reference and the target hero's identifier must match. Using the right
            // item on another hero does nothing.
            if (usedConsumable == _targetConsumableItem && targetUnit.UniqueID.Equals(_heroSummaryData.Identifier))
            {
                Completed();
            }
        }

        public override void UpdateMouseOverSquare(ISquareScript squareScript)
        {
            if (squareScript == null)
            {
                // A null square blocks input cascade and leaves _mouseOverTargetUnit unchanged.
                allowInputCascade = false;
                return;
            }
            
            if (squareScript.IsOccupiedByUnit && squareScript.OccupyingObject.UniqueID.Equals(_heroSummaryData.Identifier))
            {
                _mouseOverTargetUnit = true;
            }
            else
            {
                _mouseOverTargetUnit = false;
            }

            // Allow input when mousing over target, to allow for the confirmation to occur.
            allowInputCascade = _mouseOverTargetUnit;
        }

        public override void MousePrimaryPressed()
        {
            // Block input if mouse is not over target, so that the player cannot apply the consumable elsewhere.
            if (!_mouseOverTargetUnit)
            {
                // Forwards a secondary press to the current game-state input in place of this
                // primary press.
                GameController.Instance.CurrentGameStateInput.MouseSecondaryPressed();
            } 
        }

        public override void MousePrimaryReleased()
        {
            // Handled the same way as the press, so a click away from the hero sends two secondary
            // presses: one on press and one on release.
            if (!_mouseOverTargetUnit)
            {
                GameController.Instance.CurrentGameStateInput.MouseSecondaryPressed();
            }
        }
    }
}
