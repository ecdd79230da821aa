/*
 * Base for tutorial triggers: subclasses subscribe to a game event in Activate, unsubscribe in
 * Deactivate, and call Trigger when an event matches. Start activates the trigger when
 * activeAtStart is set. OnDestroy deactivates so no subscription outlives the object. Trigger can
 * deactivate itself before invoking the UnityEvent assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SolroRel.Tutorials
{
    public abstract class GenericTrigger : MonoBehaviour
    {
        [SerializeField, Header("Trigger Behaviour")]
        protected bool activeAtStart;
        protected bool _active;
        public bool Active { get { return _active; } }

        [SerializeField]
        protected UnityEngine.Events.UnityEvent OnTrigger;

        [SerializeField]
        protected bool deactivateWhenTriggered = true;

        public abstract void Activate();
        public abstract void Deactivate();

        protected virtual void Awake()
        {
            useGUILayout = false;
        }

        protected virtual void Start()
        {
            // The _active check avoids subscribing twice if something activated the trigger before
            // Start.
            if (activeAtStart && !_active)
            {
                Activate();
            }
        }

        protected virtual void OnDestroy()
        {
            Deactivate();
        }

        protected void Trigger()
        {
            Debug.Log($"<color=magenta>Tutorial Trigger! {name}</color>");

            // Deactivating first removes the event handler before listeners run, so anything a
            // listener does cannot fire this trigger again.
            if (deactivateWhenTriggered)
            {
                Deactivate();
            }

            if (OnTrigger != null)
            {
                OnTrigger.Invoke();
            }
        }
    }
}
