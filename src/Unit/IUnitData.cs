namespace Unit {
	/// <summary>
	/// Base of the unit data assets; Identifier matches the unit's summary.
	/// </summary>
	public interface IUnitData {
		string Identifier { get; }
	}
}
