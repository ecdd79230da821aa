/// <summary>
/// A component that slides the unit card dock into and out of view.
/// </summary>

using UnityEngine;
using Underbite.Animation;

namespace SolroRel.UI
{
    public class UnitCardDock : MonoBehaviour
    {
        /// <summary>
        /// Anchored Y positions: 16 is the shown position, and -192 slides the dock below it out of
        /// view.
        /// </summary>
        private float _cardDockUpPos = 16f;
        private float _cardDockDownPos = -192f;

        private void Awake()
        {
            useGUILayout = false;
        }

        public void AnimateIn(float duration)
        {
            // Assumes this object carries a RectTransform, because the cast yields null otherwise.
            Animate.AnchoredPositionY(transform as RectTransform, _cardDockUpPos, duration);
        }

        public void AnimateOut(float duration)
        {
            Animate.AnchoredPositionY(transform as RectTransform, _cardDockDownPos, duration);
        }
    }
}
