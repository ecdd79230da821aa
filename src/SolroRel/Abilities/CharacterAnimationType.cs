namespace SolroRel.Abilities {
	/// <summary>
	///   The different types of animations for characters.
	/// </summary>
	public enum CharacterAnimationType {
		/// <summary>
		/// None = 0 means no animation plays.
		/// </summary>
		None = 0,		
		Selected,
		PickedUp,
		IsDead,
		Attack,
		AttackSpecial,
		Dance,
		Hit,
		Block,
		Taunt,
		Cheer,
		Consume,
		Interact,
		Special1,
		Special2
	}
}
