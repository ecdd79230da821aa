using SolroRel.Combat;

namespace SolroRel.Abilities.PhysicalEffects {
	/// <summary>
	/// Moves combat objects on the board when a combat action resolves.
	/// </summary>
	public interface IPhysicalEffect {
		string Name { get; }

		void Resolve(CombatAction combatAction);
	}
}
