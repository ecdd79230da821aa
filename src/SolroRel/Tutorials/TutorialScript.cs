using UnityEngine;

namespace SolroRel.Tutorials
{
    /// <summary>
    /// Base of a tutorial step. While active it is on the TutorialController's stack and gets the
    /// input first; the input goes on to the game only while allowInputCascade is set. Completed
    /// deactivates it and invokes OnCompleted, which starts whatever comes next.
    /// </summary>
    public abstract class TutorialScript : MonoBehaviour
    {
        [SerializeField, Header("Tutorial Behaviour")]
        protected bool allowInputCascade;
        [SerializeField]
        protected bool allowsMouseIndicatorUpdate;
        [SerializeField]
        protected bool allowBackpackMenu;

        [SerializeField]
        protected UnityEngine.Events.UnityEvent OnCompleted = new UnityEngine.Events.UnityEvent();

        protected bool active;

        public bool AllowInputCascade { get { return allowInputCascade; } }
        public bool AllowsMouseIndicatorUpdate { get { return allowsMouseIndicatorUpdate; } }
        public bool AllowBackpackMenu { get { return allowBackpackMenu; } }

        public virtual void Activate()
        {
            active = true;
            TutorialController.Instance.AddActiveTutorial(this);
        }

        public virtual void Deactivate()
        {
            active = false;
            TutorialController.Instance.RemoveActiveTutorial(this);
        }

        protected void Completed()
        {
            Deactivate();

            OnCompleted.Invoke();
        }

        public void ConfirmButtonPressed()
        {
            Completed();
        }

        public virtual void UpdateMouseOverSquare(ISquareScript squareScript) { }
        public virtual void MousePrimaryPressed() { }
        public virtual void MousePrimaryReleased() { }
    }
}
