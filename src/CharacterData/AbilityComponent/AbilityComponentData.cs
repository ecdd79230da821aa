/*
 * Holds the settings for one ability component as a Unity ScriptableObject: aiming, animation,
 * attack and ability types, power, range, speed, valid targets, two area effects and lists of
 * physical, spawn, status and tile effects. The serialized private fields are the only store. The
 * explicit IAbilityComponentData members give read-only views of that store, and the public
 * properties let other code read and change it. The range setters keep the minimum at or below the
 * maximum, and the list properties create a missing list on first read. Copy builds a fresh
 * instance that has its own lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.AreaEffect;
using CharacterData.Effects;
using EditorData;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.VFX;
using UnityEngine;
using AreaEffectData = CharacterData.AreaEffect.AreaEffectData;


namespace CharacterData.AbilityComponent
{
    [Serializable]
    public class AbilityComponentData : ScriptableObject, IAbilityComponentData, IDataItem
    {
        [SerializeField] private AbilityEffectsID _abilityVfx;
        [SerializeField] private AbilityEffectsData      _abilityEffectsData;
        [SerializeField] private AimingType      _aimingType;
        [SerializeField] private CharacterAnimationType  _animationType;
        [SerializeField] private AttackType      _attackType;
        [SerializeField] private AreaEffectData  _diagonalAreaEffect;
        [SerializeField] private bool            _effectsEntireBoard;
        [SerializeField] private string          _name;
        [SerializeField] private AreaEffectData  _orthogonalAreaEffect;
        [SerializeField] private List<PhysicalEffectData> _physicalEffects;
        [SerializeField] private short           _power;
        [SerializeField] private short           _rangeMaximum;
        [SerializeField] private short           _rangeMinimum;
        [SerializeField] private List<SpawnEffectData>     _spawnEffects;
        [SerializeField] private SpecialProperties _specialProperties;
        [SerializeField] private List<StatusEffectData>   _statusEffectsSelf;
        [SerializeField] private List<StatusEffectData>   _statusEffectTarget;
        [SerializeField] private List<TileEffectData>     _tileEffects;
        [SerializeField] private AbilityType      _type;
        [SerializeField] private ValidTargets     _validTargets;
        /// <summary>
        /// A newly created instance starts at CombatPhase.Normal; a serialized asset keeps whatever
        /// value was saved with it.
        /// </summary>
        [SerializeField] private CombatPhase       _speed = CombatPhase.Normal;

        #region IAbilityComponentData implementation

        IAreaEffectData IAbilityComponentData.DiagonalAreaEffect
        {
            get { return _diagonalAreaEffect; }
        }

        IAreaEffectData IAbilityComponentData.OrthogonalAreaEffect
        {
            get { return _orthogonalAreaEffect; }
        }

        /// <summary>
        /// Each view wraps the stored list rather than a snapshot, so items added later through the
        /// public properties show up in it. Unlike those properties, these read the field as it is
        /// and do not create a missing list.
        /// </summary>
        ReadOnlyCollection<PhysicalEffectData> IAbilityComponentData.PhysicalEffects
        {
            get { return _physicalEffects.AsReadOnly(); }
        }

        ReadOnlyCollection<SpawnEffectData> IAbilityComponentData.SpawnEffects
        {
            get { return _spawnEffects.AsReadOnly(); }
        }

        ReadOnlyCollection<StatusEffectData> IAbilityComponentData.StatusEffectsSelf
        {
            get { return _statusEffectsSelf.AsReadOnly(); }
        }

        ReadOnlyCollection<StatusEffectData> IAbilityComponentData.StatusEffectsTarget
        {
            get { return _statusEffectTarget.AsReadOnly(); }
        }

        ReadOnlyCollection<TileEffectData> IAbilityComponentData.TileEffects
        {
            get { return _tileEffects.AsReadOnly(); }
        }
        #endregion

        public SpecialProperties SpecialProperties
        {
            get { return _specialProperties; }
            set { _specialProperties = value; }
        }

        /// <summary>
        /// The tile data of the orthogonal area effect.
        /// </summary>
        public ReadOnlyCollection<AreaEffect.AreaEffectTileData> AreaEffectTileData
        {
            // Only the orthogonal area effect is read here; the diagonal one's tiles are reached
            // through DiagonalAreaEffect.
            get { return _orthogonalAreaEffect.TileData.AsReadOnly(); }
        }

        public AreaEffectData DiagonalAreaEffect
        {
            get { return _diagonalAreaEffect; }
            set { _diagonalAreaEffect = value; }
        }

        public AreaEffectData OrthogonalAreaEffect
        {
            get { return _orthogonalAreaEffect; }
            set { _orthogonalAreaEffect = value; }
        }

        public List<PhysicalEffectData> PhysicalEffects
        {
            get
            { 
                // A list the asset never stored is created here and kept in the field, so later
                // reads return the same list and items added to it stay with this asset.
                if (_physicalEffects == null)
                {
                    _physicalEffects = new List<PhysicalEffectData>();
                }

                return _physicalEffects;
            }
        }

        public List<SpawnEffectData> SpawnEffects
        {
            get
            {
                // Same creation on first read as PhysicalEffects; the other list properties below
                // follow the same pattern.
                if (_spawnEffects == null)
                {
                    _spawnEffects = new List<SpawnEffectData>();
                }

                return _spawnEffects;
            }
        }

        public List<StatusEffectData> StatusEffectsSelf
        {
            get
            {
                if (_statusEffectsSelf == null)
                {
                    _statusEffectsSelf = new List<StatusEffectData>();
                }

                return _statusEffectsSelf;
            }
        }

        public List<StatusEffectData> StatusEffectsTarget
        {
            get
            {
                if (_statusEffectTarget == null)
                {
                    _statusEffectTarget = new List<StatusEffectData>();
                }

                return _statusEffectTarget;
            }
        }

        public List<TileEffectData> TileEffects
        {
            get
            {
                if (_tileEffects == null)
                {
                    _tileEffects = new List<TileEffectData>();
                }
                return _tileEffects;
            }
        }

        public AbilityEffectsID AbilityVfx
        {
            get { return _abilityVfx; }
            set { _abilityVfx = value; }
        }

        public AbilityEffectsData AbilityEffectsData
        {
            get { return _abilityEffectsData; }
            set { _abilityEffectsData = value; }
        }

        public AimingType AimingType
        {
            get { return _aimingType; }
            set { _aimingType = value; }
        }

        public CharacterAnimationType AnimationType
        {
            get { return _animationType; }
            set { _animationType = value; }
        }

        public AttackType AttackType
        {
            get { return _attackType; }
            set { _attackType = value; }
        }

        public bool EffectsEntireBoard
        {
            get { return _effectsEntireBoard; }
            set { _effectsEntireBoard = value; }
        }

        public short Power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// Maximum range components can be used in a tactics battle.
        /// </summary>
        public short RangeMaximum
        {
            get { return _rangeMaximum; }
            set
            {
                if (value == _rangeMaximum) { return; }
                // Values below zero throw before any field changes, so a failed set leaves both
                // bounds as they were.
                if (value < 0) { throw new ArgumentOutOfRangeException("You can not have an ability component with a maximum range of less than 0."); }
                // Lowering the maximum below the minimum pulls the minimum down with it. With
                // minimum 3 and maximum 5, setting 2 first sets RangeMinimum to 2, which that
                // setter stores directly because 2 is not above 5. Then 2 is stored here, leaving
                // both bounds at 2.
                if (value < _rangeMinimum)
                    RangeMinimum = value;
                _rangeMaximum = value;
            }
        }

        /// <summary>
        /// Minimum range components can be used in a tactics battle.
        /// </summary>
        public short RangeMinimum
        {
            get { return _rangeMinimum; }
            set
            {
                if (value == _rangeMinimum) { return; }
                if (value < 0) { throw new ArgumentOutOfRangeException("You can not have an ability component with a minimum range of less than 0."); }
                // This mirrors the maximum setter. With minimum 3 and maximum 5, setting 7 raises
                // RangeMaximum to 7 first and then stores 7 here. The nested call never calls
                // back, because by then the new value no longer crosses the other bound.
                if (value > _rangeMaximum)
                    RangeMaximum = value;
                _rangeMinimum = value;
            }
        }

        public CombatPhase Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public AbilityType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public ValidTargets ValidTargets
        {
            get { return _validTargets; }
            set { _validTargets = value; }
        }

        public string Name
        {
            get
            {
                // An empty or missing name reads as a placeholder, so the getter never returns
                // null or empty, but the field keeps the raw value. Copy copies that field, so an
                // unnamed component stays unnamed.
                if (string.IsNullOrEmpty(_name))
                    return "Unnamed Ability Component";
                else
                    return _name;
            }
            set { _name = value; }
        }

        public IDataItem Copy()
        {
            // CreateInstance makes a new in-memory object; this method does not save it as an
            // asset. The result is returned as IDataItem, so callers cast it back to reach the
            // component members.
            AbilityComponentData componentData = CreateInstance<AbilityComponentData>();

            componentData._aimingType               = _aimingType;
            componentData._animationType            = _animationType;
            componentData._attackType               = _attackType;
            // The area effects here, and the special properties, VFX id and effects data below,
            // are assigned straight from this object's fields, with no new objects made for them.
            componentData._diagonalAreaEffect = _diagonalAreaEffect;
            componentData._name                     = _name;
            componentData._orthogonalAreaEffect     = _orthogonalAreaEffect;
            componentData._effectsEntireBoard       = _effectsEntireBoard;
            // Each list is new, so adding or removing items on the copy leaves this asset's lists
            // unchanged. The items themselves are carried over as the lists hold them. The lists
            // are read through their properties, so a list that was never created copies as an
            // empty list.
            componentData._physicalEffects          = new List<PhysicalEffectData>(PhysicalEffects);
            componentData._power                    = _power;
            // The range fields are copied field to field, bypassing the setters, so the pair is
            // taken as stored, without the order checks or the negative-value exception.
            componentData._rangeMaximum             = _rangeMaximum;
            componentData._rangeMinimum             = _rangeMinimum;
            componentData._spawnEffects             = new List<SpawnEffectData>(SpawnEffects);
            componentData._specialProperties        = _specialProperties;
            componentData._speed                    = _speed;
            componentData._statusEffectsSelf        = new List<StatusEffectData>(StatusEffectsSelf);
            componentData._statusEffectTarget       = new List<StatusEffectData>(StatusEffectsTarget);
            componentData._tileEffects              = new List<TileEffectData>(TileEffects);
            componentData._type                     = _type;
            componentData._validTargets             = _validTargets;
            componentData._abilityVfx               = _abilityVfx;
            componentData._abilityEffectsData       = _abilityEffectsData;

            return componentData;
        }
    }
}
