/*
 * Parameterless void callback type named for low damage; no amount is passed.
 */
namespace SolroRel
{
	public delegate void UnitReceivedDamageLow ();
}
