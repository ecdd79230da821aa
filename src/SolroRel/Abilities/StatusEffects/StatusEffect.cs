/*
 * Base for the status effects: subclasses fill life, flags and stat modifiers in their
 * constructors and override the On hooks, while callers drive the lifecycle through the public
 * methods. Apply must come first, since it stores the target that every later step uses. Tick runs
 * OnTick and, unless the effect is persistent, counts life down and expires it at zero. Expiry
 * marks the effect, removes it from the target's status list and runs OnExpire. After that, the
 * expired flag turns Remove and both host-event methods into no-ops.
 */
using SolroRel.Combat;
using SolroRel.Units;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects {
	public abstract class StatusEffect : IStatusEffect {
		protected ICombatObject target;
		protected ICombatObject source;
		protected bool hidden;
		protected bool muted;
		protected int life;
		protected bool persistent;
		protected bool removedOnRoundEnd;
		protected bool expired;
		protected bool hasTickEffect;
		protected Sprite sprite;

		protected int healthMod;
		protected int armorMod;
		protected int moveMod;
		protected int blockMod;
		protected int powerMod;
		protected int rangeMod;
		protected List<StatusEffectID> immunities = new List<StatusEffectID>();

		public abstract StatusEffectID ID { get; }

		public abstract StatusEffectType Type { get; }

		public abstract int Power { get; }

		public abstract string Name { get; }

		public abstract string Description { get; }
		public StatusEffect(ICombatObject source) {
			this.source = source;
		}

		public ICombatObject Source {
			get {
				return source;
			}
		}

		public bool Hidden {
			get {
				return hidden;
			}
		}

		public bool Muted {
			get {
				return muted;
			}
		}

		public int RemainingDuration {
			get {
				return life;
			}
		}

		public bool Persistent {
			get {
				return persistent;
			}
		}

		public bool RemovedOnRoundEnd {
			get {
				return removedOnRoundEnd;
			}
		}

		public List<StatusEffectID> Immunities {
			get {
				// Returns a copy, so callers cannot change this effect's immunity list.
				return new List<StatusEffectID>(immunities);
			}
		}

		public Sprite Sprite {
			get {
				return sprite;
			}
		}

		public int HealthModification {
			get {
				return healthMod;
			}
		}

		public int ArmorModification {
			get {
				return armorMod;
			}
		}

		public int MovementModification {
			get {
				return moveMod;
			}
		}

		public int BlockModification {
			get {
				return blockMod;
			}
		}

		public int PowerModification {
			get {
				return powerMod;
			}
		}

		public int RangeModification {
			get {
				return rangeMod;
			}
		}

		/// <summary>
		/// Round-end effects read until the end of round; otherwise the remaining life picks the
		/// wording, e.g. 3 gives for 3 rounds and 1 gives for 1 round.
		/// </summary>
		protected string durationText {
			get {
				return removedOnRoundEnd ? "until the end of round" : string.Format(RemainingDuration > 1 ? "for {0} rounds" : "for {0} round", RemainingDuration);
			}
		}

		/// <summary>
		/// Also sets persistent, so Tick stops counting life down; from then on only the
		/// RemovedOnRoundEnd flag marks the effect for clearing.
		/// </summary>
		public void SetAsRemoveOnRoundEnd() {
			persistent = true;
			removedOnRoundEnd = true;
		}

		public void Apply(ICombatObject target) {
			this.target = target;

			OnApply();
		}

		public void Tick() {
			// OnTick runs before the countdown, so a duration of 2 acts on two ticks and expires
			// on the second; a non-persistent effect with life 0 expires on its first tick.
			OnTick();

			if (!persistent) {
				life--;
				if (life <= 0) {
					HasExpired();
				}
			}
		}

		private void HasExpired() {
			// Set before the removal call so that the Remove and host-event guards already see the
			// effect as expired.
			expired = true;
			target.Status.RemoveStatusEffect(this);

			OnExpire();

			Debug.Log(string.Format("\tCombat Log: {0} {1} on {2} has expired.", ID, Type, target.Name));
		}

		public void Remove() {
			if (expired) { return; }

			OnRemove();

			Debug.Log(string.Format("\tCombat Log: {0} {1} on {2} was removed.", ID, Type, target.Name));
		}

		public void HostCompletedMove(int distance) {
			if (expired) { return; }

			OnHostMove(distance);
		}

		public void HostCompletedAction() {
			if (expired) { return; }

			OnHostAction();
		}

		protected virtual void OnApply() { }
		protected virtual void OnRemove() { }
		protected virtual void OnTick() { }
		protected virtual void OnExpire() { }

		protected virtual void OnHostMove(int distance) { }
		protected virtual void OnHostAction() { }
	}
}
