/*
 * The status host's RemoveAllBuffs and RemoveAllDebuffs select effects by this value; State
 * matches neither.
 */
namespace SolroRel.Abilities.StatusEffects {
	public enum StatusEffectType {
		Buff,
		Debuff,
		State
	}
}
