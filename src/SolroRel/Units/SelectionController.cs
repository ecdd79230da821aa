using System;
using System.Collections.Generic;
using SolroRel.DiceSystem;
using SolroRel.SFX;

namespace SolroRel.Units
{
    /// <summary>
    /// The one combat object the player has selected. Selecting raises OnUnitSelected, even for the object
    /// already selected; clearing does not.
    /// </summary>
    public static class SelectionController
    {
        private static CombatObject _selectedObject;

        public static event Action<ICombatObject> OnUnitSelected;

        public static bool AnObjectIsSelected
        {
            get { return _selectedObject; }
        }

        /// <summary>
        /// Null and objects out of play are not selected.
        /// </summary>
        public static void SelectUnit(ICombatObject combatObject, bool playSound)
        {
            CombatObject newSelection = combatObject as CombatObject;
            if (newSelection == null || !newSelection.IsValidTarget)
                return;

            if (_selectedObject && _selectedObject != newSelection)
                _selectedObject.Unselect();

            _selectedObject = newSelection;
            _selectedObject.Select();

            if (playSound)
                AudioController.PlaySoundEffect(newSelection.Allegiance == Allegiance.Heroes ? SoundEffectID.HeroUnitSelected : SoundEffectID.ConsulUnitSelected, newSelection.CurrentSquare.WorldPos);

            if (OnUnitSelected != null)
                OnUnitSelected(newSelection);
        }

        public static void ClearSelection(bool playSound)
        {
            if (_selectedObject)
            {
                _selectedObject.Unselect();

                if (playSound)
                    AudioController.PlaySoundEffect(SoundEffectID.CancelAction);
            }

            _selectedObject = null;
        }

        public static void ClearListeners()
        {
            OnUnitSelected = null;
        }

        public static void CycleNextCanReceiveDice(int playerIndex)
        {
            CycleCanReceiveDice(playerIndex, 1);
        }

        public static void CyclePrevCanReceiveDice(int playerIndex)
        {
            CycleCanReceiveDice(playerIndex, -1);
        }

        /// <summary>
        /// Selects the player's next (or previous) object that can still receive a die; with none selected
        /// the first (or last).
        /// </summary>
        private static void CycleCanReceiveDice(int playerIndex, int step)
        {
            List<CombatObject> receivers = DiceController.GetDiceReceivers(playerIndex);
            if (receivers.Count == 0)
                return;

            int index = receivers.IndexOf(_selectedObject);
            int next = index < 0 ? (step > 0 ? 0 : receivers.Count - 1) : (index + step + receivers.Count)%receivers.Count;

            SelectUnit(receivers[next], false);
        }
    }
}
