namespace SolroRel
{
	/// <summary>
	///   Different types of movement, both for a single square and a journey.
	/// </summary>
	public enum MovementStyle
	{
		/// <summary>
		/// Walk = 0 is the default style.
		/// </summary>
		Walk = 0,
		Slippery,
		Fly,
		Teleport
	}
}
