/*
 * Builds a status effect from a StatusEffectID by passing power, duration and the source to the
 * matching class and choosing its icon through IconManager. Buffs receive power unchanged. The
 * stat debuffs Weaken, Sicken, Break, Charm and Slow receive it negated, while damage effects such
 * as Fire, Poison, Bleed and Wound keep it positive. Some constructors drop arguments: Stop takes
 * no power, Aggro takes no duration, Cure and Immune use subcatagory, and the dice effects take
 * only power or nothing.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;
using UI = SolroRel.UI;

namespace SolroRel.Abilities.StatusEffects {
	public class StatusEffectFactory : MonoBehaviour {
		private void Awake() {
			// Skips Unity's GUILayout pass for this component; CreateStatusEffect is static and
			// needs no instance.
			useGUILayout = false;
		}

		public StatusEffectFactory() { }

		/// <summary>
		/// power and duration default to 1 and subcatagory defaults to 0, so an ID passed alone
		/// yields a one-point, one-round effect wherever those arguments are used.
		/// </summary>
		public static IStatusEffect CreateStatusEffect(ICombatObject source, StatusEffectID statusEffectID, int power = 1, int duration = 1, StatusEffectID subcatagory = 0) {
			switch (statusEffectID) {
				case StatusEffectID.Heal:
					return new Heal(source, power, duration, UI.IconManager.GetIcon(UI.IconID.HeartPlus));
				case StatusEffectID.Enpower:
					return new Enpower(source, power, duration, UI.IconManager.GetIcon(UI.IconID.StarPlus));
				case StatusEffectID.Toughen:
					return new Toughen(source, power, duration, UI.IconManager.GetIcon(UI.IconID.HeartPlus));
				case StatusEffectID.Shell:
					return new Shell(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Armor));
				case StatusEffectID.Block:
					return new Block(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Shield));
				case StatusEffectID.Hasten:
					return new Hasten(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Movement));
				case StatusEffectID.Aggro:
					return new Aggro(source, power);
				case StatusEffectID.Cure:
					return new Cure(source, subcatagory);
				case StatusEffectID.Immune:
					return new Immune(source, subcatagory, duration);
				case StatusEffectID.Remedy:
					return new Remedy(source);
				case StatusEffectID.Clear:
					return new Clear(source);

				case StatusEffectID.Weaken:
					// The negation here is what makes the stored modifiers negative: power 3 gives
					// Weaken a powerMod of -3, which its own Power and Description then present.
					return new Weaken(source, -power, duration, UI.IconManager.GetIcon(UI.IconID.StarMinus));
				case StatusEffectID.Sicken:
					return new Sicken(source, -power, duration, UI.IconManager.GetIcon(UI.IconID.HeartMinus));
				case StatusEffectID.Break:
					return new Break(source, -power, duration, UI.IconManager.GetIcon(UI.IconID.ArmorMinus));
				case StatusEffectID.Charm:
					return new Charm(source, -power, duration, UI.IconManager.GetIcon(UI.IconID.Shield));
				case StatusEffectID.Slow:
					return new Slow(source, -power, duration, UI.IconManager.GetIcon(UI.IconID.MovementMinus));
				case StatusEffectID.Stop:
					return new Stop(source, duration, UI.IconManager.GetIcon(UI.IconID.MovementMinus));
				case StatusEffectID.Fire:
					return new Fire(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Fire));
				case StatusEffectID.Poison:
					return new Poison(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Poison));
				case StatusEffectID.Bleed:
					return new Bleed(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Bleed));
				case StatusEffectID.Wound:
					return new Wound(source, power, duration, UI.IconManager.GetIcon(UI.IconID.Heart));
				case StatusEffectID.Dispel:
					return new Dispel(source);

				case StatusEffectID.ActionDicePowerBonus:
					return new PowerBonusDice(power);
				case StatusEffectID.ActionDiceBlockBonus:
					return new BlockBonusDice(power);
				case StatusEffectID.ActionDiceMovementBonus:
					return new MovementBonusDice(power);
				case StatusEffectID.ActionDiceRed:
					return new RedSpecialDice();
				case StatusEffectID.ActionDiceBlue:
					return new BlueSpecialDice();
				case StatusEffectID.Scatter:
					return new Scatter(source, UI.IconManager.GetIcon(UI.IconID.Scatter));
				// Any ID without a case logs a warning and returns null, so callers must check the
				// result.
				default:
					Debug.LogWarning(string.Format("StatusEffectFactory.CreateStatusEffect Warning! Could not create Status Effect for ID: {0}", statusEffectID));
					return null;
			}
		}
	}
}
