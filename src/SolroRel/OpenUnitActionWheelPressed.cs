/*
 * Parameterless void callback type for pressing the unit action wheel input.
 */
namespace SolroRel
{
	public delegate void OpenUnitActionWheelPressed();
}
