/*
 * Each method raises its matching static event only when something has subscribed, passing on the
 * combat object involved. Damage is announced only when health was actually lost. Healing raises
 * no event, but a healing UnitScript is made to draw aggro.
 */
using SolroRel.Units;

namespace SolroRel.CombatEvent {
	/// <summary>
	/// Announces what happens in combat to whoever listens, such as tutorials and menus.
	/// </summary>
	public static class CombatEvents {
		/// <summary>
		/// Static events keep their subscribers across scene loads until each one unsubscribes.
		/// </summary>
		public static event CEUnitEnteredSquare OnUnitEnteredSquare;
		public static event CEUnitCalledRally OnUnitCalledRally;
		public static event CEUnitWasAssignedActionDice OnUnitWasAssignedActionDice;
		public static event CEUnitActivationHasEnded OnUnitEndedActivation;
		public static event CEUnitReceivedDamage OnUnitReceivedDamage;
		public static event CEUnitGainedAggro OnUnitGainedAggro;
		public static event CEUnitHasDied OnUnitHasDied;
		public static event CEUnitWasRemovedFromGame OnCombatObjectWasRemovedFromGame;

		public static void UnitEnteredSquare(ICombatObject combatObject) {
			// The null check skips raising an event with no subscribers, which would otherwise
			// throw. Every method below does the same.
			if (OnUnitEnteredSquare != null)
				OnUnitEnteredSquare(combatObject, combatObject.CurrentSquare);
		}

		public static void UnitCalledRally(ICombatObject combatObject) {
			if (OnUnitCalledRally != null)
				OnUnitCalledRally(combatObject);
		}

		public static void UnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice) {
			if (OnUnitWasAssignedActionDice != null)
				OnUnitWasAssignedActionDice(combatObject, actionDice);
		}

		public static void UnitActivationHasEnded(ICombatObject combatObject) {
			if (OnUnitEndedActivation != null)
				OnUnitEndedActivation(combatObject);
		}

		/// <summary>
		/// A hit stopped entirely by block and armour is not announced as damage.
		/// </summary>
		public static void UnitWasDamaged(ICombatObject source, int healthDamage, int armorDamage, int blockDamage, ICombatObject target) {
			// Only health damage counts, so a hit dealing 0 health, 2 armour and 3 block raises
			// nothing. Listeners receive just the target.
			if (healthDamage > 0 && OnUnitReceivedDamage != null)
				OnUnitReceivedDamage(target);
		}

		public static void UnitWasDamaged(ICombatObject target, string directSourceName, int healthDamage) {
			// The same rule applies to damage from a named direct source: 0 or less health damage
			// raises nothing.
			if (healthDamage > 0 && OnUnitReceivedDamage != null)
				OnUnitReceivedDamage(target);
		}

		/// <summary>
		/// A unit that heals draws aggro for it.
		/// </summary>
		public static void UnitWasHealed(ICombatObject target, int healAmount, ICombatObject source) {
			UnitScript healer = source as UnitScript;
			// A heal of 0, or a source that is not a UnitScript, draws no aggro.
			if (healAmount > 0 && healer != null)
				healer.TriggerHealAggro();
		}

		public static void UnitGainedAggro(IUnitScript unitScript, int currentAggro) {
			if (OnUnitGainedAggro != null)
				OnUnitGainedAggro(unitScript, currentAggro);
		}

		public static void CombatObjectWasKilled(ICombatObject source, ICombatObject combatObject) {
			// Listeners receive only the object that died, not its killer.
			if (OnUnitHasDied != null)
				OnUnitHasDied(combatObject);
		}

		public static void CombatObjectWasRemovedFromGame(ICombatObject combatObject) {
			if (OnCombatObjectWasRemovedFromGame != null)
				OnCombatObjectWasRemovedFromGame(combatObject);
		}
	}
}
