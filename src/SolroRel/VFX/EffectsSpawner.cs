/*
 * Inspector-configured front end for spawning effect prefabs. Each SpawnEffects call adds a fresh
 * SpawnedEffectsHandler to this GameObject and hands it the current settings, so overlapping calls
 * run as independent sequences.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using SolroRel.SFX;

namespace SolroRel.VFX
{
    public class EffectsSpawner : MonoBehaviour
    {
        [Header("Timing")]
        [SerializeField]
        private float _delayBeforeSpawn;
        [SerializeField]
        private float _delayAfterSpawn = 1f;
        
        [Header("On Spawn")]
        [SerializeField]
        private List<GameObject> _visualEffectsPrefabs = new List<GameObject>();
		[SerializeField]
		private List<Vector3> _spawnLocations = new List<Vector3>(){ Vector3.zero };
        [SerializeField]
        private AudioEvent _spawnAudioEvent;
        [SerializeField]
        private bool _staggerEffects = true;
        [SerializeField]
        private float _delayBetweenSpawns = .3f;

        [Header("Clean Up")]
        [SerializeField]
        private bool _cleanUpEffects = true;
        [SerializeField]
        private float _delayUntilCleanUp = 3f;

        [Header("On Complete")]
        [SerializeField]
        private UnityEngine.Events.UnityEvent _onComplete;


		void Awake()
        {
            useGUILayout = false; // GUI layout calculations are expensive and we don't use GUILayout. Disabling removes 0.2-0.4 ms/frame of calls (Unity Coding Guidlines)
        }

        /// <summary>
        /// Spawns the configured effects through a new spawned effects handler.
        /// </summary>
        public void SpawnEffects()
        {
            SpawnedEffectsHandler effectsHandler = this.gameObject.AddComponent<SpawnedEffectsHandler>();
            // The handler copies both lists in its Setup, so editing them here later does not
            // change a running sequence, while the same UnityEvent object is shared.
            effectsHandler.Setup(_delayBeforeSpawn, _delayAfterSpawn, _visualEffectsPrefabs, _spawnLocations, _staggerEffects, _delayBetweenSpawns, _spawnAudioEvent, _cleanUpEffects, _delayUntilCleanUp, _onComplete);
        }
    }
}
