/*
 * Runs one timed spawn of effect prefabs and then removes itself. Setup copies the settings and
 * starts RunSequence. RunSequence waits the pre-spawn delay and starts CreateEffects, along with
 * CleanUpEffects when cleanup is enabled, running side by side. It then waits the after-spawn
 * delay, invokes the completion event and schedules its own destruction. CreateEffects records
 * every instance in _effectsInstances, which CleanUpEffects later empties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using SolroRel.SFX;

namespace SolroRel.VFX
{
    public class SpawnedEffectsHandler : MonoBehaviour
    {
        // Timing
        private float _delayBeforeSpawn;
        private float _delayAfterSpawn = 1f;
        
        // On Spawn
        private List<GameObject> _visualEffectsPrefabs = new List<GameObject>();
		private List<Vector3> _spawnLocations = new List<Vector3>(){ Vector3.zero };
        private AudioEvent _spawnAudioEvent;
        private bool _staggerEffects = true;
        private float _delayBetweenSpawns = .3f;

        // Clean Up
        private bool _cleanUpEffects = true;
        private float _delayUntilCleanUp = 3f;

        // On Complete
        private UnityEngine.Events.UnityEvent _onComplete;


        // Effects instances
        private List<GameObject> _effectsInstances = new List<GameObject>();

		void Awake()
        {
            useGUILayout = false; // GUI layout calculations are expensive and we don't use GUILayout. Disabling removes 0.2-0.4 ms/frame of calls (Unity Coding Guidlines)
        }

        /// <summary>
        /// Stores the spawn settings and starts the spawn sequence.
        /// </summary>
        public void Setup(float delayBeforeSpawn, float delayAfterSpawn, List<GameObject> visualEffectsPrefabs, List<Vector3> spawnLocations, bool staggerEffects, float delayBetweenSpawns, AudioEvent spawnAudioEvent, bool cleanUpEffects, float delayUntilCleanUp, UnityEngine.Events.UnityEvent onComplete)
        {
            _delayBeforeSpawn = delayBeforeSpawn;
            _delayAfterSpawn = delayAfterSpawn;
            // These are copies, so later changes to the caller's lists do not reach this run.
            _visualEffectsPrefabs =  new List<GameObject>(visualEffectsPrefabs);
            _spawnLocations = new List<Vector3>(spawnLocations);
            _staggerEffects = staggerEffects;
            _delayBetweenSpawns = delayBetweenSpawns;
            _spawnAudioEvent = spawnAudioEvent;
            _cleanUpEffects = cleanUpEffects;
            _delayUntilCleanUp = delayUntilCleanUp;
            _onComplete = onComplete;

            // Setup is the only place that starts the sequence; adding the component alone does
            // nothing.
            StartCoroutine(RunSequence());
        }

        IEnumerator RunSequence()
		{
            yield return new WaitForSeconds(_delayBeforeSpawn);

            // Spawning and cleanup run as their own coroutines, so both delays are measured from
            // the moment spawning begins. The after-spawn wait below does not wait for staggered
            // spawning to finish.
            StartCoroutine(CreateEffects());

            if (_cleanUpEffects)
            {
                StartCoroutine(CleanUpEffects(_delayUntilCleanUp));
            }

            yield return new WaitForSeconds(_delayAfterSpawn);

            if (_onComplete != null)
            {
                _onComplete.Invoke();
            }

            float delayUntilDestroy = 0;
            // The handler outlives cleanup, e.g. cleanup 3 and after-spawn 1 destroys it 2 seconds
            // after onComplete, and a staggered spawn at its last location.
            if(_cleanUpEffects && _delayUntilCleanUp > _delayAfterSpawn)
            {
                delayUntilDestroy = _delayUntilCleanUp - _delayAfterSpawn;
            }
            if(_staggerEffects)
            {
                // Example: five locations at 0.3 s spacing take 1.5 s, which minus a 1 s
                // after-spawn delay leaves 0.5 s; the larger of that and the cleanup remainder
                // wins.
                delayUntilDestroy = Mathf.Max(delayUntilDestroy, _spawnLocations.Count * _delayBetweenSpawns - _delayAfterSpawn);
            }

            // Destroying this component stops its running coroutines, which is why destruction
            // waits until cleanup and staggered spawning have ended.
            StartCoroutine(DestroySelf(delayUntilDestroy));
        }

        IEnumerator CreateEffects()
        {
            if(_staggerEffects)
            {
                foreach(Vector3 location in _spawnLocations)
                {
                    foreach (GameObject effectsPrefab in _visualEffectsPrefabs)
                    {
                        // Staggered mode spawns every prefab at one location and plays the spawn
                        // audio once per prefab. It then waits before the next location, including
                        // after the last one.
                        _effectsInstances.Add(Instantiate(effectsPrefab, location, Quaternion.identity));
                        if (AudioController.Instance)
                        {
                            AudioController.Instance.PlayAudioEvent(_spawnAudioEvent);
                        }
                    }

                    yield return new WaitForSeconds(_delayBetweenSpawns);
                }
            }
            else
            {
                foreach (Vector3 location in _spawnLocations)
                {
                    foreach (GameObject effectsPrefab in _visualEffectsPrefabs)
                    {
                        _effectsInstances.Add(Instantiate(effectsPrefab, location, Quaternion.identity));
                    }
                }

                // Without staggering, everything appears in one frame and the audio event plays a
                // single time.
                if (AudioController.Instance)
                {

                    AudioController.Instance.PlayAudioEvent(_spawnAudioEvent);
                }
            }
        }


        IEnumerator CleanUpEffects(float delay)
        {
            yield return new WaitForSeconds(delay);
            while(_effectsInstances.Count > 0)
            {
                // Instances are taken from the front of the list. Entries whose objects were
                // already destroyed elsewhere compare equal to null under Unity's equality and are
                // skipped.
                GameObject effectInstance = _effectsInstances[0];
                _effectsInstances.RemoveAt(0);

                if(effectInstance != null)
                {
                    Destroy(effectInstance);
                }
            }
        }

        IEnumerator DestroySelf(float delay)
        {
            yield return new WaitForSeconds(delay);
            Destroy(this);
        }
    }
}
