/*
 * Parameterless counterpart of CEUnitWasRemovedFromGame; no combat object is passed.
 */
namespace SolroRel
{
	public delegate void UnitWasRemoved ();
}
