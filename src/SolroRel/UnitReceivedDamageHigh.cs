/*
 * Parameterless void callback type named for high damage; no amount is passed.
 */
namespace SolroRel
{
	public delegate void UnitReceivedDamageHigh ();
}
