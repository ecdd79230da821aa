/*
 * Parameterless void callback type; the new turn order is not passed.
 */
namespace SolroRel
{
	public delegate void TurnOrderChanged ();
}
