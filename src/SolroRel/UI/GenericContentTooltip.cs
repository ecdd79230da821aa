/// <summary>
/// A tooltip used for displaying information relating to powers and abilities, displaying an icon next to a title
/// and a description.
/// </summary>

using SolroRel.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Underbite.Animation;

namespace SolroRel.UI
{
    /// <summary>
    /// A tooltip with an icon, a title and a description. UITooltip supplies the fields, the
    /// lifetime and the mouse following, and Tooltips creates the object, calls Setup and then
    /// FadeIn.
    /// </summary>
    public class GenericContentTooltip : UITooltip
    {
        [SerializeField, Header("UI Elements")]
        protected Image displayIcon;
        [SerializeField] protected TextMeshProUGUI titleText;
        [SerializeField] protected TextMeshProUGUI descriptionText;
        [SerializeField] protected AnimationCurve animCurve;

        public void Setup(Sprite icon, string title, string displayText)
        {
            displayIcon.sprite = icon;
            titleText.text = title;
            descriptionText.text = displayText;
        }

        public override void FadeIn(float duration)
        {
            // Marks the tooltip active so UITooltip.Update starts its lifetime countdown.
            active = true;

            // Scale and alpha are reset here, so every FadeIn starts from 0.8 scale and full
            // transparency, whatever state the prefab was in.
            rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Animate.Scale(rectTransform, Vector3.one, duration, 0f, animCurve);

            canvasGroup.alpha = 0f;
            Animate.Alpha(canvasGroup, 1f, duration);
        }

        public override void FadeOut(float duration)
        {
            // Clearing `active` first means a later RemoveTooltip call sees the tooltip as
            // inactive and does not fade it a second time.
            active = false;

            Animate.Alpha(canvasGroup, 0f, duration);

            // DestroySelf waits out the fade and then the end of the frame before destroying the
            // object.
            StartCoroutine(DestroySelf(duration));
        }
    }
}
