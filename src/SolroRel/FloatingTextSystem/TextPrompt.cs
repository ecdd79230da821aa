/// <summary>
/// A structure for a UI text element on screen.
/// </summary>

using UnityEngine;
using UnityEngine.UI;
using Underbite.Animation;

namespace SolroRel.FloatingTextSystem
{
    /// <summary>
    /// Shows a piece of floating UI text that scales and fades in, holds, fades out, and then asks
    /// TextPromptController to remove and destroy it. Setup fills the label, and Activate runs the
    /// whole timeline. KillSelf is reached through Invoke by its string name, so renaming it would
    /// silently stop the cleanup.
    /// </summary>
    public class TextPrompt : MonoBehaviour
    {
        [Header("UI Elements")]
        public RectTransform rectTransform;
        public CanvasGroup canvasGroup;
        public Text text;

        [Header("Animation Curve")]
        public AnimationCurve curve;

        public bool moving;

        private void Awake()
        {
            // Awake hides the prompt and shrinks it to 0.8 so that Activate's animation grows it
            // to full size while fading it in.
            useGUILayout = false;
            canvasGroup.alpha = 0f;
            rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        public void Setup(string text)
        {
            this.text.text = text;
        }

        public void Activate()
        {
            float duration = 0.4f;
            Animate.Scale(rectTransform, new Vector3(1f, 1f, 1f), duration, 0f, curve);
            Animate.Alpha(canvasGroup, 1f, duration);

            float ttl = 0.8f;
            float offset = 2f;
            // Timeline with these values: fade in over 0.4 s, and the fade out gets 0.8 s with 2.4
            // s (0.4 + 2) as its last argument. The self-removal is scheduled at 2.8 + 2 = 4.8 s.
            float holdAndFadeTime = ttl + offset;
            Animate.Alpha(canvasGroup, 0f, ttl, duration + offset);

            // Unity's bool check on the component is false once it has been destroyed, so no
            // Invoke is scheduled on a dead prompt.
            if (this)
                Invoke("KillSelf", holdAndFadeTime + offset);
        }

        private void KillSelf()
        {
            TextPromptController.ClearText(this);
        }
    }
}
