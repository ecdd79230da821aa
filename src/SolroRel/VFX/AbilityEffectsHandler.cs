/*
 * Plays one ability's visual and sound sequence and then removes itself. Setup stores the data,
 * caster and squares, works out the cast and land positions, and instantiates the casting, landing
 * and projectile objects up front. Activate must follow Setup; it starts RunSequence, which waits
 * the cast delay, plays the cast effects, flies the projectile over the land delay and then shows
 * the landing effect. PlayLandSoundEffects is a separate public call and needs the data still set,
 * because the sequence ends by clearing every reference and destroying this component.
 */
using UnityEngine;
using System.Collections;
using SolroRel.Units;
using SolroRel.SFX;

namespace SolroRel.VFX
{
    /// <summary>
    /// Controls visual feedback during attack and ability usage.
    /// </summary>
    public class AbilityEffectsHandler : MonoBehaviour
    {
        // Data
        private AbilityEffectsData _abilityEffectsData;

        // Instances
        private IUnitScript _castingUnit;
        private ISquareScript _sourceSquare;
        private ISquareScript _targetSquare;

        private ParticleSystem _castingEffectInstance;
        private ParticleSystem _landingEffectInstance;
        private GameObject _projectileInstance;
        private ParticleSystem _projectileEffect;

        // Vectors
        private Vector3 _castPosition = new Vector3();
        private Vector3 _landPosition = new Vector3();

        private void Awake()
        {
            useGUILayout = false; // GUI layout calculations are expensive and we don't use GUILayout. Disabling removes 0.2-0.4 ms/frame of calls (Unity Coding Guidlines)
        }

        /// <summary>
        /// Save the source and target positions for calling particle effects.
        /// </summary>
        /// <param name="sourceSquare">The square of the unit casting the effect (source).</param>
        /// <param name="targetSquare">The target square the effect is directed at (target).</param>
        public void Setup(AbilityEffectsData abilityEffectsData, IUnitScript castingUnit, ISquareScript sourceSquare, ISquareScript targetSquare)
        {
            _abilityEffectsData = abilityEffectsData;
            _castingUnit = castingUnit;
            _sourceSquare = sourceSquare;
            _targetSquare = targetSquare;

            _castPosition = _sourceSquare.WorldPos + _abilityEffectsData.CastingOffset;
            // Example: an occupied square at (2,0,3) with the default offset lands at (2,0.6,3),
            // while an empty square lands on the square's own position.
            _landPosition = _targetSquare.IsOccupied ? _targetSquare.WorldPos + _abilityEffectsData.LandingOffset : _targetSquare.WorldPos;

            CreateCastingEffects();
            CreateLandingEffects();
            CreateProjectileEffects();
        }

        private void CreateCastingEffects()
        {
            if (_abilityEffectsData.CastingParticleEffectPrefab)
            {
                GameObject instance = Instantiate(_abilityEffectsData.CastingParticleEffectPrefab, _castPosition, Quaternion.identity);
                // Only the root object is searched, so a casting prefab whose ParticleSystem sits
                // on a child leaves this null, and PlayOnCastEffects then plays nothing.
                _castingEffectInstance = instance.GetComponent<ParticleSystem>();
            }
        }

        private void CreateLandingEffects()
        {
            if (_abilityEffectsData.LandingParticleEffectPrefab)
            {
                GameObject instance = Instantiate(_abilityEffectsData.LandingParticleEffectPrefab, _landPosition, Quaternion.identity);
                _landingEffectInstance = instance.GetComponentInChildren<ParticleSystem>();
                // The landing effect is created now but kept inactive, so it does not play until
                // RunSequence turns it on after the land delay.
                _landingEffectInstance.gameObject.SetActive(false);
            }
        }

        private void CreateProjectileEffects()
        {
            if (_abilityEffectsData.ProjectilePrefab)
            {
                _projectileInstance = Instantiate(_abilityEffectsData.ProjectilePrefab, _castPosition, Quaternion.identity);
                _projectileEffect = _projectileInstance.GetComponent<ParticleSystem>();

                // parent to spellcast transform
                if (_castingUnit != null)
                {
                    UnitGraphics graphics = _castingUnit.GameObject.GetComponent<UnitGraphics>();
                    if (graphics != null && graphics.spellcastTransform != null)
                    {
                        // Passing worldPositionStays as false, together with a zero local
                        // position, puts the projectile exactly at the caster's spellcast point.
                        // It then follows the caster until AnimateProjectile unparents it.
                        _projectileInstance.transform.SetParent(graphics.spellcastTransform, false);
                        _projectileInstance.transform.localPosition = Vector3.zero;
                    }
                }
            }
        }

        /// <summary>
        /// Play the effects.
        /// </summary>
        public void Activate()
        {
            // Setup must have run first, because this reads the delays from the stored data.
            StartCoroutine(RunSequence(_abilityEffectsData.DelayUntilCast, _abilityEffectsData.DelayUntilLand));
        }

        IEnumerator RunSequence(float delayUntilCast, float delayUntilLand)
        {
            // A zero or negative delay skips the wait entirely.
            if(delayUntilCast > 0)
            {
                yield return new WaitForSeconds(delayUntilCast);
            }

            PlayOnCastEffects();

            // With no positive land delay, the projectile is never moved and the landing effect
            // plays straight after the cast.
            if(delayUntilLand > 0)
            {
                if (_projectileInstance)
                {
                    StartCoroutine(AnimateProjectile(delayUntilLand));
                }

                yield return new WaitForSeconds(delayUntilLand);
            }

            if (_landingEffectInstance)
            {
                _landingEffectInstance.gameObject.SetActive(true);
                _landingEffectInstance.Play();
            }

            yield return new WaitForEndOfFrame();

            // A projectile that has its own ParticleSystem only stops emitting, children included,
            // so particles already in flight finish. A projectile without one is destroyed at
            // once.
            if (_projectileEffect)
            {
                // Stop emitting particles and wait for particle to die
                _projectileEffect.Stop(true);
            }
            else if (_projectileInstance)
            {
                Destroy(_projectileInstance);
            }

            Clear();
            // This destroys only this component, not the GameObject it was added to; Clear has
            // already dropped the references to the spawned objects.
            Destroy(this);
        }

       
        private void PlayOnCastEffects()
        {
            if (_abilityEffectsData.OnCastSoundEffect)
            {
                AudioController.PlaySoundEffect(_abilityEffectsData.OnCastSoundEffect, _castPosition);
            }
            
            if(_castingEffectInstance)
            {
                _castingEffectInstance.Play();
            }
        }

        private IEnumerator AnimateProjectile(float animationDuration)
        {
            float counter = animationDuration;

            _projectileInstance.transform.parent = null; // unchild to move freely

            Vector3 startPos = _projectileInstance.transform.position;
            Vector3 endPos = _landPosition;

            // The projectile turns to face the landing point once at the start and then moves in a
            // straight line.
            _projectileInstance.transform.LookAt(endPos);
            while (counter > 0)
            {
                counter -= Time.deltaTime;
                // This is the fraction of the flight that has elapsed. With a 2 s duration and a
                // counter of 1.5, it gives 0.25. The last frame can push the counter below zero,
                // and Vector3.Lerp clamps the fraction to 1, so the projectile ends exactly on
                // endPos.
                float percent = (animationDuration - counter) / animationDuration;

                // Movement stops if the projectile object was destroyed elsewhere during its
                // flight.
                if (_projectileInstance == null)
                    yield break;

                if (_projectileInstance)
                {
                    _projectileInstance.transform.position = Vector3.Lerp(startPos, endPos, percent);
                }

                yield return null;
            }
        }

        /// <summary>
        /// Plays damage sounds. We calculate it here to ensure we don't get any substantial time gaps in the timings of the sounds
        /// </summary>
        /// <param name="totalBlockDamage"> Total block damage. All should be 0 for misses.</param>
        public void PlayLandSoundEffects(int totalBlockDamage, int totalArmorDamage, int totalHealthDamage)
        {
            // Example: block 0, armor 3 and health 5 picks HitArmor, while all three at zero picks
            // OnLandSoundEffect. If the chosen clip is missing, nothing plays; there is no
            // fallback to another clip.
            AudioClip soundToPlay = null;
            //priority == block, armor, wound.
            if(totalBlockDamage != 0)
            {
                soundToPlay = _abilityEffectsData.HitBlock;
            }
            else if (totalArmorDamage != 0)
            {
                soundToPlay = _abilityEffectsData.HitArmor;
            }
            else if (totalHealthDamage != 0)
            {
                soundToPlay = _abilityEffectsData.HitWound;
            }
            else //no damage, so a miss
            {
                soundToPlay = _abilityEffectsData.OnLandSoundEffect;
            }

            if (soundToPlay)
            {
                AudioController.PlaySoundEffect(soundToPlay, _landPosition);
            }
        }


        private void Clear()
        {
            _abilityEffectsData = null;

            _castingUnit = null;
            _sourceSquare = null;
            _targetSquare = null;

            _castingEffectInstance = null;
            _landingEffectInstance = null;
            _projectileInstance = null;
            _projectileEffect = null;
        }
    }
}
