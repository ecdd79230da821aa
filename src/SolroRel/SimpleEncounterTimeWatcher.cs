/*
 * Measures real time from this component's Start until the game state first changes to
 * EncounterEnd, logs the result once as hours, minutes and seconds, then stops listening.
 */
using System;
using UnityEngine;

namespace SolroRel {
    public class SimpleEncounterTimeWatcher : MonoBehaviour {
        private bool _trackingTime = false;
        private float _startingTimeStamp;

        private void Awake() {
            useGUILayout = false;
        }

        private void Start() {
            _trackingTime = true;
            // realtimeSinceStartup ignores the time scale, so slowed or stopped game time still
            // counts as elapsed.
            _startingTimeStamp = Time.realtimeSinceStartup;

            GameController.OnGameStateChanged += OnGameStateChanged;
        }

        private void OnGameStateChanged(SolroRel.GameStates.GameStateID gameStateID) {
            if (_trackingTime && gameStateID == GameStates.GameStateID.EncounterEnd) {
                _trackingTime = false;
                float finalTimeStamp = Time.realtimeSinceStartup;
                TimeSpan finalTime = TimeSpan.FromSeconds(finalTimeStamp - _startingTimeStamp);

                // TimeSpan.Hours drops whole days and fractional seconds are cut off; 3725.6
                // seconds prints as 01h:02m:05s.
                Debug.Log($"<color=yellow>Time to complete Encounter - {finalTime.Hours:D2}h:{finalTime.Minutes:D2}m:{finalTime.Seconds:D2}s</color>");

                GameController.OnGameStateChanged -= OnGameStateChanged;
            }
        }

        private void OnDestroy() {
            // Covers destruction before the encounter ends; otherwise the handler would stay on
            // the static event.
            GameController.OnGameStateChanged -= OnGameStateChanged;
        }
    }
}
