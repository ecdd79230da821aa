/*
 * Parameterless void callback type for pressing the floating-UI highlight input.
 */
namespace SolroRel
{
	public delegate void HighlightFloatingUIPressed();
}
