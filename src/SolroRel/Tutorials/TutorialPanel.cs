/*
 * Shows one tutorial sprite with an optional confirm button, and starts hidden from Awake. Show
 * binds the given callback to the button, or hides the button when no callback is given. Hide
 * clears the sprite and listeners and hides both elements.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Tutorials
{
    public class TutorialPanel : MonoBehaviour
    {
        [SerializeField]
        private Image _tutorialImage;
        public Image TutorialImage { get { return _tutorialImage; } }

        [SerializeField]
        private Button _confirmButton;
        public Button ConfirmButton { get { return _confirmButton; } }

        private void Awake()
        {
            useGUILayout = false;
            Hide();
        }

        public void Show(Sprite tutorialSprite, ConfirmAction confirmCallback)
        {
            _tutorialImage.sprite = tutorialSprite;
            _tutorialImage.gameObject.SetActive(true);

            if (confirmCallback != null)
            {
                // Clearing first means a click runs only the latest callback, not every callback
                // from earlier Show calls.
                _confirmButton.onClick.RemoveAllListeners();
                _confirmButton.onClick.AddListener(() => confirmCallback());
                _confirmButton.gameObject.SetActive(true);
            }
            else
            {
                _confirmButton.gameObject.SetActive(false);
            }
        }

        public void Hide()
        {
            _tutorialImage.sprite = null;
            _tutorialImage.gameObject.SetActive(false);

            _confirmButton.onClick.RemoveAllListeners();
            _confirmButton.gameObject.SetActive(false);
        }
    }
}
