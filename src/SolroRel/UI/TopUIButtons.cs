/// <summary>
/// A component for handling the Primary Action UI Button Functionality.
/// </summary>

using SolroRel.Adventures;
using UnityEngine;
using ReusableScripts.MonoBehaviours;

namespace SolroRel.UI
{
    /// <summary>
    /// Handles the top bar buttons. Main menu, replay and retreat each open a confirmation popup
    /// and pass an AdventureManager singleton method as the action to confirm. Help only logs a
    /// warning.
    /// </summary>
    public class TopUIButtons : MonoBehaviour
    {
        [Header("Guild Nav Button")]
        [SerializeField] private GameObject _retreatButton;

        private void Awake()
        {
            useGUILayout = false;
        }

        /// <summary>
        /// Hides the retreat button object so it cannot be pressed.
        /// </summary>
        public void DisableGuildNavButtons()
        {
            _retreatButton.SetActive(false);
        }

        #region Main Menu Button
        public void MainMenuButton()
        {
            // The AdventureManager instance is looked up when the button is pressed and the
            // delegate is built. It is passed with null as the popup's last argument.
            GameSceneMenuController.ShowConfirmationPopup(
                "Exit to Main Menu?",
                SingletonMonoBehaviour<AdventureManager>.Instance.ExitToMainMenu, null);
        }
        #endregion Main Menu Button

        #region Help Button
        public void HelpButton()
        {
            // Logs a warning and does nothing else.
            Debug.LogWarning("Warning! The help button doesn't do anything right now!");
        }
        #endregion Help Button

        #region Replay Tile Button
        public void ReplayTileButton()
        {
            GameSceneMenuController.ShowConfirmationPopup(
                "Are you sure you want to replay this Encounter?",
                SingletonMonoBehaviour<AdventureManager>.Instance.ReplayLastEncounter, null);
        }
        #endregion Replay Tile Button

        #region Guild Nav Retreat Button
        public void RetreatToEltetorButton()
        {
            // The message includes a line break so the warning about lost progress shows on its
            // own line.
            GameSceneMenuController.ShowConfirmationPopup(
                "Are you sure you want to abandon this Quest?\n(All progress will be lost)",
                SingletonMonoBehaviour<AdventureManager>.Instance.RetreatToEltetor, null);
        }
        #endregion Guild Nav Retreat Button
    }
}
