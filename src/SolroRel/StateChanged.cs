/*
 * Parameterless void callback type; the new state itself is not passed.
 */
namespace SolroRel
{
	public delegate void StateChanged();
}
