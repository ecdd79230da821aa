using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;

namespace SolroRel.Combat {
	/// <summary>
	/// The values of one ability component's hit on one target, filled in by the attacker.
	/// </summary>
	public class CombatActionData {
		private readonly List<IStatusEffect> _appliedStatusEffects = new List<IStatusEffect>();

		/// <summary>
		/// A new, blank instance on every read, so each hit carries its own status effects.
		/// </summary>
		public static CombatActionData Empty {
			get {
				return new CombatActionData();
			}
		}

		public string Name { get; set; }
		public ICombatObject Source { get; set; }
		public int Power { get; set; }
		public AbilityType AbilityType { get; set; }
		public bool TriggersDefenses { get; set; }
		public ValidTargets ValidTargets { get; set; }
		public bool IgnoreArmor { get; set; }
		public bool IgnoreBlock { get; set; }

		public List<IStatusEffect> AppliedStatusEffects {
			get {
				return _appliedStatusEffects;
			}
		}
	}
}
