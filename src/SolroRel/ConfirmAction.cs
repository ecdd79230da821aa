/*
 * Parameterless void callback type used for confirming an action.
 */
namespace SolroRel {
	public delegate void ConfirmAction ();
}
