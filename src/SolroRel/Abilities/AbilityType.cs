namespace SolroRel.Abilities {
	/// <summary>
	///   The different types of abilities.
	/// </summary>
	public enum AbilityType {
		/// <summary>
		/// Offensive = 0 is the default ability type.
		/// </summary>
		Offensive = 0,
		Supportive,
		MovementWalk,
		MovementAim,
		Spawning,
		ObjectInteraction
	}
}
