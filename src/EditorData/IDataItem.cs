namespace EditorData
{
	/// <summary>
	///   This is any item that will be in the data entry list.
	/// </summary>
	public interface IDataItem
	{
		/// <summary>
		/// Settable so entries can be renamed in the data entry list.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Returns a new entry for duplicating in the data entry list.
		/// </summary>
		IDataItem Copy();
	}
}
