/*
 * Consumable kinds; Assignment shows as "Add Ability" through its DisplayText attribute.
 */
using ReusableScripts.CustomAttributes;

namespace Loot.Consumables {
	public enum ConsumableType {
		[DisplayText("Temp Stat")]
		TempStat = 0,
		[DisplayText("Add Ability")]
		Assignment = 1,
		Healing = 2
	}
}
