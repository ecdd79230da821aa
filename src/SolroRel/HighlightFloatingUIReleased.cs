/*
 * Parameterless void callback type for releasing the floating-UI highlight input.
 */
namespace SolroRel
{
	public delegate void HighlightFloatingUIReleased();
}
