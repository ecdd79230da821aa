using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Units;
using SolroRel.VFX;
using SolroRel.Zones;
using UnityEngine;

namespace SolroRel.Combat {
	/// <summary>
	/// One ability component used by its source on the squares of its area. Each square with a live
	/// occupant gets its own attack data, so every target receives its own status effects.
	/// </summary>
	public class AbilityAction : CombatAction {
		private readonly IAbilityComponent _abilityComponent;
		private readonly ISquareScript _targetSquare;
		private readonly bool _animateSource;
		private AbilityEffectsHandler _effectsHandler;

		private int _totalBlockDamage;
		private int _totalArmorDamage;
		private int _totalHealthDamage;

		/// <summary>
		/// targetSquare is the square aimed at, where the effects land; targetSquares are the squares
		/// the component resolves on.
		/// </summary>
		public AbilityAction(ICombatObject source, IAbilityComponent abilityComponent, ISquareScript targetSquare, ISquareScript[] targetSquares, bool animateSource) : base(source) {
			_abilityComponent = abilityComponent;
			_targetSquare = targetSquare;
			_animateSource = animateSource;
			this.targetSquares = targetSquares;
		}

		public void AddToDamageTotals(int blockDamage, int armorDamage, int healthDamage) {
			_totalBlockDamage += blockDamage;
			_totalArmorDamage += armorDamage;
			_totalHealthDamage += healthDamage;
		}

		protected override void Begin() {
			UnitScript unit = Source as UnitScript;
			if (_animateSource && unit != null) {
				unit.LookAt(_targetSquare.GridPoint);
				unit.PlayAbilityAnimation(_abilityComponent);
			}

			_effectsHandler = VFXController.CreateAbilityEffectsHandler(_abilityComponent.AbilityEffectsData, Source, _targetSquare, this);
		}

		/// <summary>
		/// Each square's damage modifier is added to the power of the hit on it.
		/// </summary>
		protected override void Resolve() {
			List<AreaEffectPoint> zone = GridZoneController.GetDamageZone(Source.GridPoint, _targetSquare.GridPoint, _abilityComponent);
			foreach (ISquareScript square in targetSquares) {
				if (square != null && square.IsOccupied && square.OccupyingObject.IsValidTarget) {
					CombatActionData attackData = Source.GenerateAttackData(_abilityComponent);
					attackData.Power = Mathf.Max(0, attackData.Power + zone.Find(point => point.GridPoint == square.GridPoint).value);
					square.ResolveCombatAbility(Source, attackData, this);
				}
			}

			foreach (IPhysicalEffectAction physicalEffectAction in _abilityComponent.PhysicalEffectActions)
				physicalEffectAction.Resolve(this);

			foreach (ITileEffectAction tileEffectAction in _abilityComponent.TileEffectActions)
				tileEffectAction.Resolve(Source, targetSquares);

			foreach (ISpawnEffectAction spawnEffectAction in _abilityComponent.SpawnEffectActions)
				spawnEffectAction.Resolve(Source, targetSquares);

			foreach (IStatusEffect statusEffect in _abilityComponent.GetSelfStatusEffects(Source))
				Source.Status.ApplyStatusEffect(statusEffect);

			// The handler removes itself one frame after its landing effect, so a late resolve has no sound.
			if (_effectsHandler)
				_effectsHandler.PlayLandSoundEffects(_totalBlockDamage, _totalArmorDamage, _totalHealthDamage);
		}
	}
}
