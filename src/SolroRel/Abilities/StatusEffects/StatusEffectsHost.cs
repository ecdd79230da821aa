using System;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects {
	/// <summary>
	/// The status effects held by one combat object: it applies them, sums their stat
	/// modifications, and drives them on moves, actions, round-end ticks and removals.
	/// </summary>
	public class StatusEffectsHost {
		private readonly CombatObject _host;
		private readonly List<IStatusEffect> _statusEffects = new List<IStatusEffect>();

		public StatusEffectsHost(CombatObject host) {
			_host = host;
		}

		public IEnumerable<IStatusEffect> StatusEffects {
			get {
				return _statusEffects.AsReadOnly();
			}
		}

		public int HealthModification {
			get {
				return _statusEffects.Sum(statusEffect => statusEffect.HealthModification);
			}
		}

		public int ArmorModification {
			get {
				return _statusEffects.Sum(statusEffect => statusEffect.ArmorModification);
			}
		}

		public int MovementModification {
			get {
				return _statusEffects.Sum(statusEffect => statusEffect.MovementModification);
			}
		}

		public int BlockModification {
			get {
				return _statusEffects.Sum(statusEffect => statusEffect.BlockModification);
			}
		}

		public int PowerModification {
			get {
				return _statusEffects.Sum(statusEffect => statusEffect.PowerModification);
			}
		}

		/// <summary>
		/// Nothing happens for a null effect or one whose ID a held effect is immune to. The effect
		/// is held before it applies, so one-shot effects can remove themselves while applying.
		/// </summary>
		public void ApplyStatusEffect(IStatusEffect statusEffect) {
			if (statusEffect == null || _statusEffects.Any(heldEffect => heldEffect.Immunities.Contains(statusEffect.ID)))
				return;

			_statusEffects.Add(statusEffect);
			statusEffect.Apply(_host);
			_host.OnStatChange();
		}

		public void RemoveStatusEffect(IStatusEffect statusEffect) {
			if (!_statusEffects.Remove(statusEffect))
				return;

			statusEffect.Remove();
			_host.OnStatChange();
		}

		public void RemoveStatusEffect(StatusEffectID statusEffectID) {
			RemoveAll(statusEffect => statusEffect.ID == statusEffectID);
		}

		public void RemoveAllBuffs() {
			RemoveAll(statusEffect => statusEffect.Type == StatusEffectType.Buff);
		}

		public void RemoveAllDebuffs() {
			RemoveAll(statusEffect => statusEffect.Type == StatusEffectType.Debuff);
		}

		public void RemoveOnRoundEndEffects() {
			RemoveAll(statusEffect => statusEffect.RemovedOnRoundEnd);
		}

		/// <summary>
		/// Called once at the end of each round; effects that run out remove themselves.
		/// </summary>
		public void TickStatusEffects() {
			foreach (IStatusEffect statusEffect in _statusEffects.ToList()) {
				if (_statusEffects.Contains(statusEffect))
					statusEffect.Tick();
			}
		}

		public void TriggerMoveCompletedEffects(int distance) {
			foreach (IStatusEffect statusEffect in _statusEffects.ToList())
				statusEffect.HostCompletedMove(distance);
		}

		public void TriggerActionCompletedEffects() {
			foreach (IStatusEffect statusEffect in _statusEffects.ToList())
				statusEffect.HostCompletedAction();
		}

		private void RemoveAll(Func<IStatusEffect, bool> match) {
			foreach (IStatusEffect statusEffect in _statusEffects.Where(match).ToList())
				RemoveStatusEffect(statusEffect);
		}
	}
}
