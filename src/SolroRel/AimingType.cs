namespace SolroRel
{
	/// <summary>
	///   How this ability will be targeted.
	/// </summary>
	public enum AimingType
	{
		/// <summary>
		/// Single = 0 is the default aiming.
		/// </summary>
		Single = 0, // A single valid target
		Directional, // A direction arrow on cardinal or inter-cardinal directions
		Self // Targets self, no need for aiming
	}
}
