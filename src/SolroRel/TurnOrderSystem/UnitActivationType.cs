namespace SolroRel.TurnOrderSystem
{
	/// <summary>
	/// The order of the two steps of a unit's activation.
	/// </summary>
	public enum UnitActivationType
	{
		MoveThenAction,
		ActionThenMove
	}
}
