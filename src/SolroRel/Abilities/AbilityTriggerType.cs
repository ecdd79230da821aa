/*
 * Ability trigger moments, numbered OnCast 0 through OnDeath 5.
 */
namespace SolroRel.Abilities {
	public enum AbilityTriggerType {
		OnCast = 0,
		OnHit,
		OnAssign,
		OnRoundStart,
		OnRoundEnd,
		OnDeath
	}
}
