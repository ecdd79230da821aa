/*
 * Designer-edited asset that describes how an ability looks and sounds: prefabs for the cast,
 * landing and projectile effects, clips for the cast, the landing and three kinds of hit, offsets
 * from the source and target squares, and two delays. The fields are read-only through properties.
 * AbilityEffectsHandler reads them to place and time its effects, and TotalDuration tells callers
 * how long the whole sequence lasts.
 */
using UnityEngine;
using SolroRel.Combat;

namespace SolroRel.VFX
{
    /// <summary>
    /// Holds particle effects data primarily for abilities.
    /// </summary>
    [CreateAssetMenu(fileName = "New Ability Effects Data", menuName = "SDT/VFX/Ability Effects Data")]
    public class AbilityEffectsData : ScriptableObject
    {
        [Header("On Cast")]
        [SerializeField]
        private GameObject _castingParticleEffectPrefab;
        [SerializeField]
        private AudioClip _onCastSoundEffect;

        [Header("On Land")]
        [SerializeField]
        private GameObject _landingParticleEffectPrefab;
        [SerializeField]
        private AudioClip _onLandSoundEffect;
        /// <summary>
        /// AbilityEffectsHandler.PlayLandSoundEffects picks among the hit clips by damage kind:
        /// block first, then armor, then wound. OnLandSoundEffect plays when all damage is zero.
        /// </summary>
        [SerializeField]
        private AudioClip _hitWound;
        [SerializeField]
        private AudioClip _hitArmor;
        [SerializeField]
        private AudioClip _hitBlock;

        [Header("Projectile")]
        [SerializeField]
        private GameObject _projectilePrefab;

        [Header("Positions")]
        [SerializeField]
        private Vector3 _castingOffset = new Vector3(0, 0.6f, 0);
        /// <summary>
        /// This offset is added to the target square's position only when that square is occupied;
        /// an empty target uses the bare square position.
        /// </summary>
        [SerializeField]
        private Vector3 _landingOffset = new Vector3(0, 0.6f, 0);
        [SerializeField]
        private bool _landOnGroundIfNoTarget = true;

        [Header("Timing")]
        [SerializeField]
        private float _delayUntilCast;
        [SerializeField]
        private float _delayUntilLand = 2f;

        public GameObject CastingParticleEffectPrefab { get { return _castingParticleEffectPrefab; } }
        public AudioClip OnCastSoundEffect { get { return _onCastSoundEffect; } }
        public GameObject LandingParticleEffectPrefab { get { return _landingParticleEffectPrefab; } }
        public AudioClip OnLandSoundEffect { get { return _onLandSoundEffect; } }
        public AudioClip HitWound { get { return _hitWound; } }
        public AudioClip HitArmor { get { return _hitArmor; } }
        public AudioClip HitBlock { get { return _hitBlock; } }

        public GameObject ProjectilePrefab { get { return _projectilePrefab; } }

        public Vector3 CastingOffset { get { return _castingOffset; } }
        public Vector3 LandingOffset { get { return _landingOffset; } }
        public bool LandOnGroundIfNoTarget { get { return _landOnGroundIfNoTarget; } }

        public float DelayUntilCast { get { return _delayUntilCast; } }
        public float DelayUntilLand { get { return _delayUntilLand; } }
        /// <summary>
        /// The cast delay plus the land delay; with the defaults, 0 + 2 gives 2 seconds.
        /// </summary>
        public float TotalDuration { get { return (DelayUntilCast + DelayUntilLand); } }
    }
}
