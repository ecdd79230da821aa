/*
 * Parse copies an ability data asset's values into a new component and wraps each status, tile,
 * physical and spawn effect entry in its own action object. It also works out the area patterns
 * from the data. Combat code then reads the component through IAbilityComponent. For example,
 * AbilityAction runs its tile, physical and spawn actions and applies its self status effects.
 * Valid targets and special properties are bit flags: Has and CanTarget test them, and Add and
 * AddTarget widen them. These two flags, the parent ability and the animation type are the only
 * fields reassigned after parsing.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.AbilityComponent;
using CharacterData.Effects;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Units;
using SolroRel.VFX;

namespace SolroRel.Combat {
	/// <summary>
	/// The runtime form of one part of an ability, built from its data asset.
	/// </summary>
	public class AbilityComponent : IAbilityComponent {
		private string _componentName;
		private IAbility _parentAbility;
		private int _componentIndex;
		private AbilityType _type;
		private AttackType _attackType;
		private CombatPhase _combatPhase;
		private int _power;
		private AimingType _aimingType;
		private ValidTargets _validTargets;
		private int _rangeMin;
		private int _rangeMax;
		private AreaEffectType _areaEffectType;
		private IAreaEffectPattern _orthogonalAreaEffect;
		private IAreaEffectPattern _diagonalAreaEffect;
		private SpecialProperties _specialProperties;
		private List<IStatusEffectAction> _applyToTarget;
		private List<IStatusEffectAction> _applyToSelf;
		private List<ITileEffectAction> _tileEffectActions;
		private List<IPhysicalEffectAction> _physicalEffectActions;
		private List<ISpawnEffectAction> _spawnEffectActions;
		private CharacterAnimationType _animationType;
		private AbilityEffectsData _abilityEffectsData;

		/// <summary>
		/// The data carries no area type: a component with an orthogonal area is Custom, any other
		/// is Single.
		/// </summary>
		public static AbilityComponent Parse(IAbilityComponentData data, Ability parentAbility, int componentIndex) {
			// The class declares no constructor, so every field keeps its default until Parse sets
			// it here.
			AbilityComponent component = new AbilityComponent();

			component._componentName = data.Name;
			component._parentAbility = parentAbility;
			component._componentIndex = componentIndex;
			component._type = data.Type;
			component._attackType = data.AttackType;
			// The data's Speed value becomes the component's combat phase.
			component._combatPhase = data.Speed;
			component._power = data.Power;
			component._aimingType = data.AimingType;
			component._validTargets = data.ValidTargets;
			component._rangeMin = data.RangeMinimum;
			component._rangeMax = data.RangeMaximum;
			component._specialProperties = data.SpecialProperties;
			component._animationType = data.AnimationType;
			component._abilityEffectsData = data.AbilityEffectsData;

			component._areaEffectType = data.OrthogonalAreaEffect != null ? AreaEffectType.Custom : AreaEffectType.Single;
			// Without an orthogonal pattern, the shared Single pattern is used.
			component._orthogonalAreaEffect = data.OrthogonalAreaEffect != null ? new AreaEffectPattern(data.OrthogonalAreaEffect) : AreaEffectPattern.Single;
			// With no diagonal pattern, the diagonal reuses the orthogonal one. A component with
			// neither pattern gets Single for both directions. One with only an orthogonal pattern
			// uses that same pattern object diagonally.
			component._diagonalAreaEffect = data.DiagonalAreaEffect != null ? new AreaEffectPattern(data.DiagonalAreaEffect) : component._orthogonalAreaEffect;

			// Each data entry becomes its own action, in data order. The casts let Select build
			// lists of the interface types these fields hold.
			component._applyToTarget = data.StatusEffectsTarget.Select(effect => (IStatusEffectAction)new StatusEffectAction(effect)).ToList();
			component._applyToSelf = data.StatusEffectsSelf.Select(effect => (IStatusEffectAction)new StatusEffectAction(effect)).ToList();
			component._tileEffectActions = data.TileEffects.Select(effect => (ITileEffectAction)new TileEffectAction(effect)).ToList();
			component._physicalEffectActions = data.PhysicalEffects.Select(effect => (IPhysicalEffectAction)new PhysicalEffectAction(effect)).ToList();
			component._spawnEffectActions = data.SpawnEffects.Select(effect => (ISpawnEffectAction)new SpawnEffectAction(effect)).ToList();

			return component;
		}

		public string ComponentName { get { return _componentName; } }
		public string AbilityName { get { return _parentAbility.Name; } }
		public IAbility ParentAbility { get { return _parentAbility; } }
		public int ComponentIndex { get { return _componentIndex; } }
		public AbilityType Type { get { return _type; } }
		public AttackType AttackType { get { return _attackType; } }

		/// <summary>
		/// Offensive components are resolved against block and armour; all others heal.
		/// </summary>
		public bool TriggersDefenses { get { return _type == AbilityType.Offensive; } }

		public CombatPhase CombatPhase { get { return _combatPhase; } }
		public int Power { get { return _power; } }
		public AimingType AimingType { get { return _aimingType; } }
		/// <summary>
		/// This is settable, so a caller can replace the whole mask that CanTarget tests, not just
		/// add to it.
		/// </summary>
		public ValidTargets ValidTargets { get { return _validTargets; } set { _validTargets = value; } }
		public int RangeMin { get { return _rangeMin; } }
		public int RangeMax { get { return _rangeMax; } }
		public AreaEffectType AreaEffectType { get { return _areaEffectType; } }
		public IAreaEffectPattern OrthogonalAreaEffect { get { return _orthogonalAreaEffect; } }
		public IAreaEffectPattern DiagonalAreaEffect { get { return _diagonalAreaEffect; } }
		/// <summary>
		/// Parse assigns only Single or Custom, so a parsed component is area of effect exactly
		/// when its data had an orthogonal pattern.
		/// </summary>
		public bool IsAreaOfEffect { get { return _areaEffectType != AreaEffectType.Single; } }
		public SpecialProperties SpecialProperties { get { return _specialProperties; } set { _specialProperties = value; } }
		public List<IStatusEffectAction> ApplyToTarget { get { return _applyToTarget; } }
		public List<IStatusEffectAction> ApplyToSelf { get { return _applyToSelf; } }
		public List<ITileEffectAction> TileEffectActions { get { return _tileEffectActions; } }
		public List<IPhysicalEffectAction> PhysicalEffectActions { get { return _physicalEffectActions; } }
		public List<ISpawnEffectAction> SpawnEffectActions { get { return _spawnEffectActions; } }
		public CharacterAnimationType AnimationType { get { return _animationType; } }
		public AbilityEffectsData AbilityEffectsData { get { return _abilityEffectsData; } }

		public bool Has(SpecialProperties specialProperty) {
			// Every bit of the argument must be set, so a combined argument needs all its flags,
			// and an argument of 0 always returns true.
			return (_specialProperties & specialProperty) == specialProperty;
		}

		public void Add(SpecialProperties specialProperty) {
			// Flags are only ever added here. One can be cleared only by assigning
			// SpecialProperties.
			_specialProperties |= specialProperty;
		}

		public bool CanTarget(ValidTargets target) {
			// With Self|Allies (3) stored, CanTarget(Allies) computes 3 & 2 = 2, which is true.
			// CanTarget(Allies|Enemies) computes 3 & 6 = 2, which is not 6, so it is false.
			return (_validTargets & target) == target;
		}

		public void AddTarget(ValidTargets target) {
			_validTargets |= target;
		}

		public List<IStatusEffect> GetTargetStatusEffects(ICombatObject source) {
			// Each call runs every target action again against this source and returns a new list.
			return CreateStatusEffects(_applyToTarget, source);
		}

		public List<IStatusEffect> GetSelfStatusEffects(ICombatObject source) {
			return CreateStatusEffects(_applyToSelf, source);
		}

		public void SetParentAbility(Ability parentAbility) {
			// AbilityName reads its name from this parent, so reading AbilityName with no parent
			// set throws.
			_parentAbility = parentAbility;
		}

		public void SetAnimationType(CharacterAnimationType animationType) {
			_animationType = animationType;
		}

		/// <summary>
		/// Effect IDs the factory cannot build are left out.
		/// </summary>
		private static List<IStatusEffect> CreateStatusEffects(List<IStatusEffectAction> statusEffectActions, ICombatObject source) {
			// The result keeps the action order but can be shorter than the action list.
			return statusEffectActions
				.Select(statusEffectAction => statusEffectAction.GetStatusEffect(source))
				.Where(statusEffect => statusEffect != null)
				.ToList();
		}
	}
}
