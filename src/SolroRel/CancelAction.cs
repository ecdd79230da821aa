/*
 * Parameterless void callback type used for cancelling an action.
 */
namespace SolroRel
{
	public delegate void CancelAction();
}
