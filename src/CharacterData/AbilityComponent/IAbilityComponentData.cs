/*
 * Read-only contract for one ability component: aiming and valid targets, range bounds and power,
 * speed phase, animation and effect visuals, optional orthogonal and diagonal area patterns or a
 * whole-board flag, and its physical, spawn and tile effects. Status effects come in two lists,
 * one for the caster and one for the target.
 */
using System.Collections.ObjectModel;
using CharacterData.AreaEffect;
using CharacterData.Effects;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.VFX;

namespace CharacterData.AbilityComponent {
	public interface IAbilityComponentData {
		string Name { get; }
		AimingType AimingType { get; }
		SpecialProperties SpecialProperties { get; }
		AbilityEffectsID AbilityVfx { get; }
		AbilityEffectsData AbilityEffectsData { get; }
		CharacterAnimationType AnimationType { get; }
		AttackType AttackType { get; }
		IAreaEffectData DiagonalAreaEffect { get; }
		bool EffectsEntireBoard { get; }
		IAreaEffectData OrthogonalAreaEffect { get; }
		ReadOnlyCollection<PhysicalEffectData> PhysicalEffects { get; }
		/// <summary>
		/// Power and both ranges are short, so each is limited to -32768 through 32767.
		/// </summary>
		short Power { get; }
		short RangeMaximum { get; }
		short RangeMinimum { get; }
		ReadOnlyCollection<SpawnEffectData> SpawnEffects { get; }
		CombatPhase Speed { get; }
		ReadOnlyCollection<StatusEffectData> StatusEffectsSelf { get; }
		ReadOnlyCollection<StatusEffectData> StatusEffectsTarget { get; }
		ReadOnlyCollection<TileEffectData> TileEffects { get; }
		AbilityType Type { get; }
		ValidTargets ValidTargets { get; }
	}
}
