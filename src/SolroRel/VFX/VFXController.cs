/*
 * Scene-wide access point for effects. Awake stores the component in a static field, and static
 * methods use it to spawn typed effect prefabs after an optional delay, to attach an
 * AbilityEffectsHandler for an ability or a spawner, and to create the scatter particle object.
 * Every static entry point does nothing, or returns null, when no instance is registered.
 */
using System.Collections;
using System.Collections.Generic;
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.VFX
{
    public class VFXController : MonoBehaviour
    {
        [Header("Unit Interaction Effects")]
        [SerializeField]
        private GameObject _droppedUnit;
        [SerializeField]
        private GameObject _soul;

        [Header("Spawn Effects")]
        [SerializeField]
        private AbilityEffectsData _spawnCloudBlackEffects;

        [Header("Persistent Effects")]
        [SerializeField]
        private GameObject _scatterParticle;

        private static VFXController _instance = null;


        void Awake()
        {
            // A later Awake replaces an earlier instance; OnDestroy clears the field only if it
            // still points at this object.
            _instance = this;
            useGUILayout = false; // GUI layout calculations are expensive and we don't use GUILayout. Disabling removes 0.2-0.4 ms/frame of calls (Unity Coding Guidlines)
        }

        public static void PlayEffectsAt(VFXType type, Vector3 position, float delay = 0)
        {
            if(_instance)
            {
                // The coroutine runs on the stored instance, because a static method has no
                // component of its own to start it on.
                _instance.StartCoroutine(_instance.InstantiateEffectsAt(type, position, delay));
            }
        }

        IEnumerator InstantiateEffectsAt(VFXType type, Vector3 position, float delay = 0)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            GameObject effectsPrefab = GetEffectsPrefab(type);
            Instantiate(effectsPrefab, position, Quaternion.identity);
        }

        private GameObject GetEffectsPrefab(VFXType type)
        {
            switch (type)
            {
                case VFXType.Soul:
                    return _soul;
                // The smoke puff type maps to the dropped unit prefab.
                case VFXType.SmokePuffGround:
                    return _droppedUnit;

                default:
                    Debug.LogError(string.Format("GetEffectsPrefab no prefab of type {0} was found!", type));
                    return null;
            }
        }

        public static AbilityEffectsHandler CreateAbilityEffectsHandler(AbilityEffectsData abilityEffectsData, ICombatObject source, ISquareScript targetSquare, AbilityAction abilityAction)
        {
            if(_instance == null || abilityEffectsData == null)
            {
                return null;
            }
            // Create a GameObject of type AbilityEffectsHandler with the only purpose of Playing VFX whenever an ability is called to encapsulate the logic
            AbilityEffectsHandler abilityEffects = _instance.gameObject.AddComponent<AbilityEffectsHandler>();
            // The source is cast to IUnitScript and becomes null for non-unit sources; the handler
            // then skips parenting the projectile to a spellcast point.
            abilityEffects.Setup(abilityEffectsData, source as IUnitScript, source.CurrentSquare, targetSquare);
            abilityEffects.Activate();
            // Passes the data's TotalDuration to the ability action as its delay before resolving.
            abilityAction.SetDelayBeforeResolve(abilityEffectsData.TotalDuration);
            return abilityEffects;
        }

        public static void CreateSpawnerEffects(ICombatObject source, ISquareScript targetSquare)
        {
            if (_instance == null || _instance._spawnCloudBlackEffects == null)
            {
                return;
            }
            // Create a GameObject of type AbilityEffectsHandler with the only purpose of Playing VFX whenever an ability is called to encapsulate the logic
            AbilityEffectsHandler spawnerEffects = _instance.gameObject.AddComponent<AbilityEffectsHandler>();
            // This uses the same handler path as abilities, but with the fixed spawn cloud data
            // and without delaying any ability action.
            spawnerEffects.Setup(_instance._spawnCloudBlackEffects, source as IUnitScript, source.CurrentSquare, targetSquare);
            spawnerEffects.Activate();
        }

        public static GameObject GetScatterVFX()
        {
            // Unity's bool conversion also treats a destroyed instance as missing.
            if (_instance == false)
                return null;

            return Instantiate(_instance._scatterParticle, Vector3.zero, Quaternion.identity);
        }

        void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
        }
    }
}
