namespace CharacterData {
	/// <summary>
	///   This is a unit that can be named and id'd for use in the unit editor tool
	/// </summary>
	public interface IEditorUnit {
		/// <summary>
		/// Identifier and Name are settable so the unit editor tool can rename and re-id units.
		/// </summary>
		string Identifier { get; set; }
		string Name { get; set; }
	}
}
