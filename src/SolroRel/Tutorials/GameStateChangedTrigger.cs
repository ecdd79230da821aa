/*
 * Fires its tutorial trigger once, at the end of the frame in which the game enters the configured
 * target state. Activate subscribes to the static game-state event and Deactivate unsubscribes.
 * The handler starts a coroutine that sets the one-shot flag before its first yield, so later
 * state changes never start a second firing.
 */
using UnityEngine;
using SolroRel.GameStates;
using System.Collections;

namespace SolroRel.Tutorials
{
    public class GameStateChangedTrigger : GenericTrigger
    {
        [Header("Target Game State")]
        [SerializeField]
        private GameStateID _targetGameState = GameStateID.SetupPhase;

        private bool _invoked;

        public override void Activate()
        {
            _active = true;
            GameController.OnGameStateChanged += OnGameStateChanged;
        }

        public override void Deactivate()
        {
            _active = false;
            GameController.OnGameStateChanged -= OnGameStateChanged;
        }

        void OnGameStateChanged(GameStateID gameStateID)
        {
            if (gameStateID == _targetGameState && !_invoked)
            {
                StartCoroutine(InvokeTrigger());
            }
        }

        IEnumerator InvokeTrigger()
        {
            _invoked = true;

            // Trigger runs after the rest of the current frame, once the state-change dispatch and
            // that frame's updates have finished.
            yield return new WaitForEndOfFrame();

            Trigger();
        }
    }
}
