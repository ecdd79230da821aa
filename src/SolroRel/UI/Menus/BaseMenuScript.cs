/*
 * Common base for in-game menus. It holds inspector flags for forced decisions, mouse indicator
 * updates, camera locking and input absorption, each exposed through a read-only property. It
 * declares empty virtual input handlers that subclasses override as needed. Awake caches the
 * RectTransform, and a coroutine destroys the object after an optional delay.
 */
using System.Collections;

using UnityEngine;

using Underbite.Animation;

namespace SolroRel.UI.Menus
{
	public abstract class BaseMenuScript : MonoBehaviour 
	{
        protected RectTransform rectTransform;

        [SerializeField, Header("Base Menu Behaviour")]
        protected bool forcedDecision;
        [SerializeField]
        protected bool allowsMouseIndicatorUpdate;

        [SerializeField, Header("Camera Behaviour")]
        protected bool lockCameraControls;

		/// <summary>
		/// Set by subclasses; ConfirmationPopup sets it in Show and clears it in Hide.
		/// </summary>
		protected bool active; 
		public bool Active { get { return active; } }

        [SerializeField]
        protected bool absorbesInput = true;

        public bool ForcedDecision { get { return forcedDecision; } }
        public bool AbsorbsInput { get { return absorbesInput; } }

        public bool AllowsMouseIndicatorUpdate { get { return allowsMouseIndicatorUpdate; } }
        public bool LockCameraControls { get { return lockCameraControls; } }

        protected virtual void Awake()
        {
            useGUILayout = false;
            // Null if the object has no RectTransform; subclasses that scale or position the menu
            // use this reference.
            rectTransform = GetComponent<RectTransform>();
        }

        public virtual void MouseMoved(Vector3 mousePos) { }
        public virtual void UpdateMouseOverSquare(ISquareScript squareScript) { }
        public virtual void MousePrimaryPressed() { }
        public virtual void MousePrimaryReleased() { }
        public virtual void MouseSecondaryPressed() { }
        public virtual void MouseSecondaryReleased(float holdTime) { }
        public virtual void KeyboardEscape() { }
        public virtual void GamepadConfirm() { }
        public virtual void GamepadCancel() { }
        public virtual void Navigation(NavDir navDir, Vector2 axisInput) { }

        protected IEnumerator DestroySelfAfterDelay(float delay)
        {
            // A zero or negative delay skips the timed wait.
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // Destruction always waits for the end of a frame. For example, a delay of 0.3
            // destroys the object at the end of the frame in which 0.3 seconds have passed.
            yield return new WaitForEndOfFrame();

            Destroy(gameObject);
        }


    }
}
