using UnityEngine;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// Base slide that shows its sprite on the scene's TutorialPanel while active and hides it on
    /// deactivation.
    /// </summary>
    public abstract class TutorialSlide : TutorialScript
    {
        [SerializeField, Header("Tutorial Slide Graphics")]
        private Sprite _tutorialSlideSprite;
        [SerializeField]
        private bool _showConfirmButton;

        // Use standard Appear / Disappear logic Given that Tutorial Slides dont allow actions to be performed by the player
        public override void Activate()
        {
            // Guards make repeated Activate or Deactivate calls no-ops, so the panel is not shown
            // or hidden twice.
            if (active)
            {
                return;
            }

            base.Activate();

            ShowTutorialPanel();
        }

        public override void Deactivate()
        {
            if (!active)
            {
                return;
            }

            base.Deactivate();

            HideTutorialPanel();
        }

        // Get access to the referenced TutorialPanel to display the tutorial graphic
        protected void ShowTutorialPanel()
        {
            // Assumes one TutorialPanel in the scene; with none, panel is null and Show throws.
            TutorialPanel panel = FindObjectOfType<TutorialPanel>();

            if (_showConfirmButton)
            {
                // Passing null makes the panel hide its confirm button.
                panel.Show(_tutorialSlideSprite, ConfirmButtonPressed);
            }
            else
            {
                panel.Show(_tutorialSlideSprite, null);
            }
        }

        protected void HideTutorialPanel()
        {
            TutorialPanel panel = FindObjectOfType<TutorialPanel>();

            panel.Hide();
        }
    }
}
