/*
 * Parameterless void callback type for a unit being scattered.
 */
namespace SolroRel
{
	public delegate void UnitWasScattered ();
}
