using System.Collections.Generic;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	/// <summary>
	/// An effect held by a combat object's status host, which sums its stat modifications and
	/// drives it through the round.
	/// </summary>
	public interface IStatusEffect {
		StatusEffectID ID { get; }
		StatusEffectType Type { get; }
		string Name { get; }
		string Description { get; }
		Sprite Sprite { get; }
		bool RemovedOnRoundEnd { get; }
		/// <summary>
		/// Effect IDs that cannot be applied while this effect is held.
		/// </summary>
		List<StatusEffectID> Immunities { get; }

		int HealthModification { get; }
		int ArmorModification { get; }
		int MovementModification { get; }
		int BlockModification { get; }
		int PowerModification { get; }

		void Apply(ICombatObject target);
		void Tick();
		void Remove();
		void HostCompletedMove(int distance);
		void HostCompletedAction();
	}
}
