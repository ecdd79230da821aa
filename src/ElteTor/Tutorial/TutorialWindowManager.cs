/*
 * Fills a tutorial popup with a title and an image, and removes the popup again when it is closed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElteTor.Tutorial {

    public class TutorialWindowManager : UIBehaviour {

        // Serialized Fields
        [SerializeField] private TextMeshProUGUI _tutorialWindowTitleText = null;
        [SerializeField] private Image _tutorialImage = null;
        [SerializeField] private GameObject _tutorialParentObject = null;

        #region Instantiated Methods

        /// <summary>
        /// Destroys the assigned parent object and all of its children; Unity defers the
        /// destruction to the end of the current frame.
        /// </summary>
        public void CloseWindow() {
            Destroy(_tutorialParentObject);
        }

        /// <summary>
        /// Both UI references must be assigned in the inspector. Each call replaces the previous
        /// title and sprite.
        /// </summary>
        public void Initialize(string headerTitle, Sprite tutorialImage) {
            _tutorialWindowTitleText.text = headerTitle;
            _tutorialImage.sprite = tutorialImage;
        }
        #endregion
    }
}
