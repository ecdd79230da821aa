using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// A tutorial step shown as a popup window; its close button completes it and the popup
    /// destroys itself.
    /// </summary>
    public class TutorialPopup : TutorialScript
    {
        [SerializeField, Header("Popup Components")]
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private Button _closeButton;

        private void Awake()
        {
            useGUILayout = false;
            _closeButton.onClick.AddListener(ConfirmButtonPressed);
        }

        public override void Activate()
        {
            base.Activate();

            _canvasGroup.alpha = 0f;
            Animate.Alpha(_canvasGroup, 1f, 0.3f);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            Destroy(gameObject);
        }
    }
}
