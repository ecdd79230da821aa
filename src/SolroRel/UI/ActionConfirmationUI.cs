using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Underbite.Animation;

using SolroRel.UI.Menus;
using SolroRel.CameraSystem;

namespace SolroRel.UI {
    /// <summary>
    /// Confirm and cancel buttons that follow a world-space point on screen as the camera moves.
    /// </summary>
    public class ActionConfirmationUI : MenuScript {

		[SerializeField, Header("Buttons")]
		protected Button confirmButton;
		[SerializeField]
		protected Button cancelButton;

		[SerializeField, Header("Animate Curve")]
		protected AnimationCurve curve;

        private ConfirmAction confirmAction;
        private CancelAction cancelAction;

        public override GameSceneMenuID MenuID { get { return GameSceneMenuID.ActionConfirmation; } }

        // Keep a reference to the main camera
        private Camera _mainCamera;

        //  Worldspace point this UI is anchored to
        private Vector3 _worldAnchorPoint = new Vector3();

        protected override void Awake()
        {
            base.Awake();

            _mainCamera = Camera.main;

            // Hook on to movement events to allow to follow the position the user will go (offset confirm UI above said location)
            SimpleCameraControls.OnCameraMoved += UpdateButtonPosition;
        }

        public void Setup(Vector3 anchorPoint, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
        {
            _worldAnchorPoint = anchorPoint;

            confirmAction = confirmActionDelegate;
            cancelAction = cancelActionDelegate;

            // Positions immediately instead of waiting for the first camera move.
            UpdateButtonPosition(null);
        }

        // Propergate call to external delegate. Close this "UI control piece." by destroying it.
        public void ConfirmPressed()
		{
			// The delegate runs before closing, so it can still read this menu's state.
			if (confirmAction != null)
			{
                confirmAction();
			}

			GameSceneMenuController.CloseMenu(this);
		}

        // Propergate call to external delegate. Close this "UI control piece." by destroying it.
        public void CancelPressed()
		{
            if (cancelAction != null)
			{
                cancelAction();
			}

			GameSceneMenuController.CloseMenu(this);
		}

        // Use worldspace position in conjunction with the camera to position the worldspace point "onto" the screen..
        private void UpdateButtonPosition(Transform cameraTransform)
		{
            // Skipped while inactive; the event still fires because the subscription lasts until
            // OnDestroy.
            if (!gameObject.activeSelf) return;

            Vector3 screenPos = _mainCamera.WorldToScreenPoint(_worldAnchorPoint);
            // Moves the UI 64 pixels down from the projected anchor point on screen.
            screenPos += new Vector3(0, -64, 0);

            rectTransform.position = screenPos;
        }

        #region IGameSceneMenu Overrides
        public override void GamepadConfirm()
        {
            ConfirmPressed();
        }

        public override void GamepadCancel()
        {
            CancelPressed();
        }

        /// <summary>
        /// Releasing the secondary button cancels no matter how long it was held.
        /// </summary>
        public override void MouseSecondaryReleased(float holdTime)
        {
            CancelPressed();
        }

        public override void Show()
        {
            // Pops from half size to full over 0.18 s.
            rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Animate.Scale(rectTransform, Vector3.one, 0.18f, 0f, curve);
        }

        public override void Hide()
        {
        }

        public override void SetToNonInteractable()
        {
        }

        public override void CloseAndDestroy()
        {
            Destroy(gameObject);
        }
        #endregion

        private void OnDestroy()
        {
            SimpleCameraControls.OnCameraMoved -= UpdateButtonPosition;
        }
    }
}
