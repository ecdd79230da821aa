/*
 * Parameterless void callback type; neither attacker nor target is passed.
 */
namespace SolroRel
{
	public delegate void UnitHasAttacked ();
}
