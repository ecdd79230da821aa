/*
 * Parameterless counterpart of CEUnitHasDied; no combat object is passed.
 */
namespace SolroRel
{
	public delegate void UnitHasDied ();
}
