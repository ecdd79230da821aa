namespace SolroRel.Abilities.StatusEffects {
	/// <summary>
	/// None = 0 is the default subcatagory: no effect named.
	/// </summary>
	public enum StatusEffectID {
		None = 0,
		Heal,
		Enpower,
		Toughen,
		Shell,
		Block,
		Hasten,
		Aggro,
		Cure,
		Immune,
		Remedy,
		Clear,
		Weaken,
		Sicken,
		Break,
		Charm,
		Slow,
		Stop,
		Fire,
		Poison,
		Bleed,
		Wound,
		Dispel,
		Scatter,
		ActionDicePowerBonus,
		ActionDiceBlockBonus,
		ActionDiceMovementBonus,
		ActionDiceRed,
		ActionDiceBlue,
		ActionDiceSkull
	}
}
