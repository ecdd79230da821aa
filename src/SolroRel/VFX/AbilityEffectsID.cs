namespace SolroRel.VFX {
	/// <summary>
	/// Declares no named members, so its default value is the unnamed 0.
	/// </summary>
	public enum AbilityEffectsID {
	}
}
