/*
 * Parameterless void callback type for releasing the unit action wheel input.
 */
namespace SolroRel
{
	public delegate void OpenUnitActionWheelReleased();
}
