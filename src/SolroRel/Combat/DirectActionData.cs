/*
 * Carries the values of one direct combat action to its target. For example, a burning square of
 * power 3 queues one with health adjustment -3. The constructor chosen decides whether it holds
 * adjustments or only status effects.
 */
using System.Collections.Generic;
using SolroRel.Abilities.StatusEffects;

namespace SolroRel.Combat {
	/// <summary>
	/// A change made straight to a target, past block and armour: a negative health adjustment is
	/// damage, a positive one healing.
	/// </summary>
	public class DirectActionData {
		private readonly string _directSourceName;
		private readonly int _healthAdjustment;
		private readonly int _armorAdjustment;
		private readonly int _blockAdjustment;
		private readonly List<IStatusEffect> _appliedStatusEffects;

		public DirectActionData(string directSourceName, int healthAdjustment, int armorAdjustment, int blockAdjustment) {
			_directSourceName = directSourceName;
			_healthAdjustment = healthAdjustment;
			_armorAdjustment = armorAdjustment;
			_blockAdjustment = blockAdjustment;
			_appliedStatusEffects = new List<IStatusEffect>();
		}

		/// <summary>
		/// Status effects only: the name stays null and every adjustment stays 0. The list is
		/// copied, so later changes to the caller's list do not reach this action.
		/// </summary>
		public DirectActionData(List<IStatusEffect> appliedStatusEffects) {
			_appliedStatusEffects = new List<IStatusEffect>(appliedStatusEffects);
		}

		public string DirectSourceName {
			get {
				return _directSourceName;
			}
		}

		public int HealthAdjustment {
			get {
				return _healthAdjustment;
			}
		}

		public List<IStatusEffect> AppliedStatusEffects {
			get {
				return _appliedStatusEffects;
			}
		}
	}
}
