/*
 * Parameterless counterpart of CEUnitCalledRally; no combat object is passed.
 */
namespace SolroRel
{
	public delegate void UnitCalledRally ();
}
