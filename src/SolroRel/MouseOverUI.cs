namespace SolroRel
{
	/// <summary>
	/// Declared as MouseOver in a file named MouseOverUI.
	/// </summary>
	public delegate void MouseOver(bool mouseOver);
}
