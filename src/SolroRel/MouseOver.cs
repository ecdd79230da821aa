namespace SolroRel
{
	/// <summary>
	/// Raised with the new mouse-over state.
	/// </summary>
	public delegate void MouseOver(bool mouseOver);
}
