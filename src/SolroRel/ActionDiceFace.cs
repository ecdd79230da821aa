namespace SolroRel {
	/// <summary>
	/// Numbers are not in declaration order: Skull is 3 and the specials are 1 and 2.
	/// </summary>
	public enum ActionDiceFace {
		None = 0,
		// Three Different Nodes
		Skull = 3,
		RedSpecial = 1,
		BlueSpecial = 2,
		// Node 1
		PowerBonus = 4,
		/// <summary>
		/// Members after PowerBonus count up from 4 implicitly, so inserting one shifts every later
		/// value.
		/// </summary>
		PowerBonusX2,
		// Node 2
		BlockBonus,
		BlockBonusX2,
		// Node 3
		MovementBonus,
		MovementBonusX2,
		// When you flip in the middle
		Heal,
		HealX2,
		// Skull and Lightning bolt
		SkullX2,
		GreenSpecial,
		WildSpecial,
		MeleeBonus,
		RangedBonus,
		MagicBonus
	}
}
