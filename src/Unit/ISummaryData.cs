namespace Unit {
	/// <summary>
	/// What a registry knows of a unit before loading its data: the file is "Name (Identifier)".
	/// </summary>
	public interface ISummaryData {
		string Identifier { get; }
		string Name { get; }
	}
}
