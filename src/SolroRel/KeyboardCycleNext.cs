/*
 * Parameterless void callback type for cycling forward on the keyboard.
 */
namespace SolroRel
{
	public delegate void KeyboardCycleNext();
}
