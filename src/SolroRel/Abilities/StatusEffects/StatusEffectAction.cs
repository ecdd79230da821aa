/*
 * Holds one status effect's data. Each call asks the status effect factory for a new effect built
 * from the source and that data's ID, power, duration and subcatagory.
 */
using CharacterData.Effects;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects {
	public class StatusEffectAction : IStatusEffectAction {
		private readonly StatusEffectData _statusEffectData;

		public StatusEffectAction(StatusEffectData statusEffectData) {
			_statusEffectData = statusEffectData;
		}

		/// <summary>
		/// Null when the factory cannot build the effect ID.
		/// </summary>
		public IStatusEffect GetStatusEffect(ICombatObject source) {
			return StatusEffectFactory.CreateStatusEffect(source, _statusEffectData.EffectId, _statusEffectData.Power, _statusEffectData.Duration, _statusEffectData.Subcatagory);
		}
	}
}
