/// <summary>
/// An event trigger class that allows for the releasing of events during mouse interactions.
/// </summary>

using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.UI
{
    // Component for raising mouse over events to other objects
    public class MouseOverZone : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        protected bool mouseOver = false;
        public bool MouseOver { get { return mouseOver; } }

        /// <summary>
        /// Raised with true on pointer enter and false on pointer exit.
        /// </summary>
        public event MouseOver OnMouseOver;

        private void Awake()
        {
            useGUILayout = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            mouseOver = true;
            // Raised on every enter and exit, even repeated ones, since there is no guard against
            // duplicates.
            if (OnMouseOver != null)
                OnMouseOver(mouseOver);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            mouseOver = false;
            if (OnMouseOver != null)
                OnMouseOver(mouseOver);
        }

        private void OnDestroy()
        {
            // Drops every subscriber so this destroyed object no longer keeps references to them.
            OnMouseOver = null;
        }
    }
}
