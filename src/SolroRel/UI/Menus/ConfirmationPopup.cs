/*
 * Popup that shows a message with confirm and cancel choices, animated with fades and scaling.
 * Setup stores the menu controller and text and adds the two delegates to private events. Confirm
 * or Cancel, from a button or the gamepad, invokes its event, plays a sound, clears both events
 * and closes the popup through GameSceneMenuController. CloseAndDestroy fades out over 0.3 seconds
 * and destroys the object after the same delay.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Underbite.Animation;
using SolroRel.SFX;

namespace SolroRel.UI.Menus {
    public class ConfirmationPopup : MenuScript 
    {
		[SerializeField, Header("Main Components")]
		private RectTransform _confirmBoxTransform;
		[SerializeField]
		private TextMeshProUGUI _displayText;
		[SerializeField]
		public CanvasGroup confirmBoxCanvasGroup;
		[SerializeField]
		public CanvasGroup backgroundCanvasGroup;

		[SerializeField]
		public Button confirmButton;
		[SerializeField]
		public Button cancelButton;

        public override GameSceneMenuID MenuID { get { return GameSceneMenuID.ConfirmationPopup; } }

        event ConfirmAction _confirmAction;
        event CancelAction _cancelAction;

        protected override void Awake()
        {
            base.Awake();
        }

        public void Setup(GameSceneMenuController menuController, string displayText, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
        {
            this.menuController = menuController;
            _displayText.text = displayText;

            // += adds rather than replaces, so calling Setup twice before a choice runs both
            // delegates. ActionCompleted clears them.
            _confirmAction += confirmActionDelegate;
            _cancelAction += cancelActionDelegate;
        }

        #region Animation
        public override void Show() {

            active = true;
            AnimateIn(.3f);
			SetInteractable (true);
		}

		public override void Hide() {

            active = false;
            AnimateOut(.3f);
            StartCoroutine(SetInactive(.3f));
		}

		public override void SetToNonInteractable() {
		}

		public override void CloseAndDestroy () {

            Hide();
            // Hide's SetInactive and this coroutine both wait 0.3 seconds, so destruction follows
            // the fade at the end of that frame.
            StartCoroutine(DestroySelfAfterDelay(.3f));
		}
		#endregion

		#region Animation
        private void AnimateIn(float duration) {

			// Starting from alpha 0 and scale 0.6 makes every Show play the full fade and grow,
			// even if an earlier animation was interrupted.
			confirmBoxCanvasGroup.alpha = 0f;
			backgroundCanvasGroup.alpha = 0f;

			Animate.Alpha (confirmBoxCanvasGroup, 1F, duration);
			Animate.Alpha (backgroundCanvasGroup, 1F, duration);

			_confirmBoxTransform.localScale = new Vector3 (0.6F, 0.6F, 0.6F);
			Animate.Scale(_confirmBoxTransform, Vector3.one, duration);
		}

		private void AnimateOut(float duration) {
			
			Animate.Alpha (confirmBoxCanvasGroup, 0F, duration);
			Animate.Alpha (backgroundCanvasGroup, 0F, duration);

			Animate.Scale(_confirmBoxTransform, new Vector3 (0.6F, 0.6F, 0.6F), duration);
		}

		/// <summary>
		/// Runs after the fade-out and forces alpha to 0 in case the animation has not reached it.
		/// </summary>
		private IEnumerator SetInactive(float delay) {

			if (delay > 0) {

				yield return new WaitForSeconds (delay);
			}

			confirmBoxCanvasGroup.alpha = 0f;
			backgroundCanvasGroup.alpha = 0f;

			SetInteractable (false);
		}

		private void SetInteractable(bool interactable) {

			confirmBoxCanvasGroup.interactable = interactable;

			// The background also blocks raycasts, so clicks behind the popup are caught while it
			// is shown and pass through again once it is hidden.
			confirmBoxCanvasGroup.blocksRaycasts = interactable;
			backgroundCanvasGroup.blocksRaycasts = interactable;
		}
		#endregion

        public void Confirm()
        {
            if (_confirmAction != null)
            {
                _confirmAction();
            }
            // The sound plays after the delegate has run, whether or not a delegate was set.
            AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction);
            ActionCompleted();
        }

        public void Cancel()
        {
            if (_cancelAction != null)
            {
                _cancelAction();
            }
            AudioController.PlaySoundEffect(SoundEffectID.CancelAction);
            ActionCompleted();
        }

        private void ActionCompleted()
        {
            // Clearing both events before closing means a second Confirm or Cancel during the
            // close animation invokes nothing.
            _confirmAction = null;
            _cancelAction = null;

            GameSceneMenuController.CloseMenu(this);
        }

        #region Gamepad Inputs
        public override void GamepadConfirm()
        {
            Confirm();
        }

        public override void GamepadCancel()
        {
            Cancel();
        }
        #endregion

        private void OnDestroy()
        {
		}
    }
}
