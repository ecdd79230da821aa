/// <summary>
/// A tooltip used for displaying a single block of descriptive text.
/// </summary>

using SolroRel.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Underbite.Animation;

namespace SolroRel.UI
{
    /// <summary>
    /// A tooltip with a single text block. It follows the same fade-in and fade-out pattern as the
    /// content tooltip and relies on UITooltip for lifetime and positioning.
    /// </summary>
    public class GenericTextTooltip : UITooltip
    {
        [SerializeField, Header("UI Elements")]
        protected TextMeshProUGUI displayDescription;
        [SerializeField] protected AnimationCurve animCurve;

        /// <summary>
        /// The override only forwards to the base, which looks up rectTransform and canvasGroup.
        /// Those must be set before FadeIn runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
        }

        public void Setup(string displayText)
        {
            displayDescription.text = displayText;
        }

        public override void FadeIn(float duration)
        {
            active = true;

            // Starting at 0.8 scale and alpha 0 makes each FadeIn grow and fade in from the same
            // starting state.
            rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Animate.Scale(rectTransform, Vector3.one, duration, 0f, animCurve);

            canvasGroup.alpha = 0f;
            Animate.Alpha(canvasGroup, 1f, duration);
        }

        public override void FadeOut(float duration)
        {
            // FadeOut sets `active` to false, which stops the lifetime countdown and tells
            // Tooltips not to fade this tooltip again.
            active = false;

            Animate.Alpha(canvasGroup, 0f, duration);

            StartCoroutine(DestroySelf(duration));
        }
    }
}
