using System.Collections.Generic;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Units;
using SolroRel.VFX;

/// <summary>
///   Interface for an ability component
/// </summary>
namespace SolroRel.Abilities {
	/// <summary>
	///   The interface for an ability component
	/// </summary>
	public interface IAbilityComponent {
		/// <summary>
		///   The name of the component
		/// </summary>
		string ComponentName { get; }

		/// <summary>
		///   The name of the parent ability
		/// </summary>
		string AbilityName { get; }

		/// <summary>
		///   The parent ability that this belongs to.
		/// </summary>
		IAbility ParentAbility { get; }

		/// <summary>
		///   The index, or component number.
		/// </summary>
		int ComponentIndex { get; }

		/// <summary>
		///   The type of ability
		/// </summary>
		AbilityType Type { get; }

		/// <summary>
		///   The attack type of the ability
		/// </summary>
		AttackType AttackType { get; }

		/// <summary>
		///   Does the ability get a chance at a defensive reaction?
		/// </summary>
		bool TriggersDefenses { get; }

		/// <summary>
		///   The speed that this is called
		/// </summary>
		CombatPhase CombatPhase { get; }

		/// <summary>
		///   The power of the ability
		/// </summary>
		int Power { get; }

		/// <summary>
		///   The aiming type of the ability (does it need to be aimed or not)
		/// </summary>
		AimingType AimingType { get; }

		/// <summary>
		///   The valid targets for the ability.
		/// </summary>
		ValidTargets ValidTargets { get; set; }

		/// <summary>
		///   The minimum range to target the ability
		/// </summary>
		int RangeMin { get; }

		/// <summary>
		///   The maximum range to target the ability
		/// </summary>
		int RangeMax { get; }

		/// <summary>
		///   The shape of the area of effect. For triggering whatever might be between the min and max, etc.
		///   AreaEffectType.Single will have no effect as there is no area.
		/// </summary>
		AreaEffectType AreaEffectType { get; }

		/// <summary>
		///   If the <see cref="AreaEffectType" is AreaEffectType.Custom, this is the orthogonal shape of the area of effect.
		/// </summary>
		IAreaEffectPattern OrthogonalAreaEffect { get; }

		/// <summary>
		///   If the <see cref="AreaEffectType" is AreaEffectType.Custom, this is the diagonal shape of the area of effect.
		/// </summary>
		IAreaEffectPattern DiagonalAreaEffect { get; }

		/// <summary>
		///   Is this an area of effect ability?
		/// </summary>
		bool IsAreaOfEffect { get; }

		/// <summary>
		///   The special properties for the ability
		/// </summary>
		SpecialProperties SpecialProperties { get; set; }

		/// <summary>
		///   The various status effects that when resolved, target the enemy unit.
		/// </summary>
		List<IStatusEffectAction> ApplyToTarget { get; }

		/// <summary>
		///   The various status effects that when resolved, target the casting unit.
		/// </summary>
		List<IStatusEffectAction> ApplyToSelf { get; }

		/// <summary>
		///   The tile effects when the ability is resolved.
		/// </summary>
		List<ITileEffectAction> TileEffectActions { get; }

		/// <summary>
		///   The physical effects abilities that manipulate tile data when resolved
		/// </summary>
		List<IPhysicalEffectAction> PhysicalEffectActions { get; }

		/// <summary>
		///   The effect on targets when the ability resolves that spawns another entity
		/// </summary>
		List<ISpawnEffectAction> SpawnEffectActions { get; }

		/// <summary>
		///   The animation on the unit
		/// </summary>
		CharacterAnimationType AnimationType { get; }

		/// <summary>
		/// The VFX and SfX for the component
		/// </summary>
		AbilityEffectsData AbilityEffectsData { get; }

		/// <summary>
		/// SpecialProperties can be tested and added one value at a time.
		/// </summary>
		bool Has(SpecialProperties specialProperty);

		void Add(SpecialProperties specialProperty);

		/// <summary>
		/// ValidTargets can be tested and added one value at a time.
		/// </summary>
		bool CanTarget(ValidTargets target);

		void AddTarget(ValidTargets target);

		/// <summary>
		/// Builds the status effects for the target, using source as the caster.
		/// </summary>
		List<IStatusEffect> GetTargetStatusEffects(ICombatObject source);

		/// <summary>
		/// Builds the status effects for the caster itself.
		/// </summary>
		List<IStatusEffect> GetSelfStatusEffects(ICombatObject source);
	}
}
