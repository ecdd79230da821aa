/// <summary>
/// The base class for a tooltip with a specific format.
/// </summary>

using System.Collections;
using UnityEngine;

namespace SolroRel.UI
{
    /// <summary>
    /// The base class for tooltips. It finds the RectTransform and CanvasGroup in Awake. While
    /// `active` is set it counts down a lifetime of 3.4 seconds and then asks Tooltips to remove
    /// it. It can follow mouse-move events and push itself back inside the screen. Subclasses
    /// provide FadeIn and FadeOut, and DestroySelf gives them a delayed destroy.
    /// </summary>
    public abstract class UITooltip : MonoBehaviour
    {
        protected RectTransform rectTransform;
        protected CanvasGroup canvasGroup;

        public abstract void FadeIn(float duration);

        public abstract void FadeOut(float duration);

        protected bool active = true;
        /// <summary>
        /// Seconds left before removal. The count goes down only while the tooltip is active.
        /// </summary>
        protected float lifetime = 3.4f;

        public bool Active { get { return active; } }

        [SerializeField, Header("Tooltip Behaviour")]
        protected bool followMouse = true;
        [SerializeField] protected bool restrictToScreenBounds = true;

        protected virtual void Awake()
        {
            useGUILayout = false;

            rectTransform = GetComponent<RectTransform>();
            canvasGroup = GetComponent<CanvasGroup>();
        }

        protected virtual void OnEnable()
        {
            // Subscribes only when followMouse is set. OnDisable unsubscribes regardless, and
            // removing a handler that was never added has no effect.
            if (followMouse)
                InputController.OnMouseMoved += MouseMoved;
        }

        protected virtual void OnDisable()
        {
            InputController.OnMouseMoved -= MouseMoved;
        }

        protected virtual void Update()
        {
            if (active && lifetime > 0f)
            {
                lifetime -= Time.deltaTime;
                // Tooltips.Remove calls FadeOut, which clears `active`, so this branch runs at
                // most once per tooltip.
                if (lifetime <= 0f)
                    Tooltips.Remove(this);
            }
        }

        private void MouseMoved(Vector3 mousePos)
        {
            // When the gamepad cursor is in use, the tooltip stays where it is.
            if (!followMouse || InputController.GamepadCursorMode)
                return;

            // Reads Input.mousePosition directly and places the tooltip 4 pixels right of and 4
            // pixels below the cursor.
            rectTransform.position = Input.mousePosition + new Vector3(4f, -4f, 0f);

            if (restrictToScreenBounds)
                RestrictToScreenBounds();
        }

        #region Restricting a tooltip to remain within screen bounds

        protected void RestrictToScreenBounds()
        {
            if (!rectTransform)
                return;

            // World-corner values are compared directly with pixel coordinates of the screen
            // rectangle.
            Rect screenRect = new Rect(0f, 0f, Screen.width, Screen.height);

            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);

            float offset = 4f;
            for (int i = 0; i < corners.Length; i++)
            {
                if (!screenRect.Contains(corners[i]))
                {
                    // Each axis outside the screen moves back in with 4 pixels of margin.
                    float posOffsetX = 0f;
                    if (corners[i].x < 0f)
                        posOffsetX = corners[i].x - offset;
                    else if (corners[i].x > screenRect.width)
                        posOffsetX = corners[i].x - screenRect.width + offset;

                    float posOffsetY = 0f;

                    if (corners[i].y < 0f)
                        posOffsetY = corners[i].y - offset;
                    else if (corners[i].y > screenRect.height)
                        posOffsetY = corners[i].y - screenRect.height + offset;

                    rectTransform.position += new Vector3(-posOffsetX, -posOffsetY, 0f);

                    // The corners are read again after each shift, so the corners checked later
                    // see the corrected position.
                    rectTransform.GetWorldCorners(corners);
                }
            }
        }

        #endregion Restricting a tooltip to remain within screen bounds

        /// <summary>
        /// Clears `active`, waits the given delay and then the end of that frame, and destroys the
        /// tooltip's GameObject.
        /// </summary>
        public IEnumerator DestroySelf(float delay)
        {
            active = false;
            yield return new WaitForSeconds(delay);
            yield return new WaitForEndOfFrame();
            Destroy(gameObject);
        }
    }
}
