namespace SolroRel
{
	/// <summary>
	///   The allegiance of the unit.
	///   The None would be for special cases, like selling(??)
	/// </summary>
	public enum Allegiance
	{
		/// <summary>
		/// None = 0 is the default for units on no side.
		/// </summary>
		None = 0,
		Heroes = 1,
		Consul = 2
	}
}
