using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects {
	/// <summary>
	/// Makes a new status effect each time it is used, so no two targets share one.
	/// </summary>
	public interface IStatusEffectAction {
		IStatusEffect GetStatusEffect(ICombatObject source);
	}
}
