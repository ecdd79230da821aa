using CharacterData.Effects;
using SolroRel.Combat;

namespace SolroRel.Abilities.PhysicalEffects {
	/// <summary>
	/// Builds the physical effect of its data and resolves it on the combat action's squares.
	/// </summary>
	public class PhysicalEffectAction : IPhysicalEffectAction {
		private readonly PhysicalEffectData _physicalEffectData;

		public PhysicalEffectAction(PhysicalEffectData physicalEffectData) {
			_physicalEffectData = physicalEffectData;
		}

		public void Resolve(CombatAction combatAction) {
			IPhysicalEffect physicalEffect = PhysicalEffectFactory.CreatePhysicalEffect(_physicalEffectData.EffectID, _physicalEffectData.Power);
			if (physicalEffect != null)
				physicalEffect.Resolve(combatAction);
		}
	}
}
