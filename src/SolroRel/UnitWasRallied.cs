/*
 * Parameterless void callback type for a unit being rallied.
 */
namespace SolroRel
{
	public delegate void UnitWasRallied ();
}
