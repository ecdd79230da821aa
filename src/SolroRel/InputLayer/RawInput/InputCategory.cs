namespace SolroRel.InputLayer.RawInput
{
	/// <summary>
	/// Menu while an open menu absorbs the input, otherwise Battle.
	/// </summary>
	public enum InputCategory
	{
		Battle,
		Menu
	}
}
