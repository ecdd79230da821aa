/*
 * Parameterless void callback type; the spawned unit is not passed.
 */
namespace SolroRel
{
	public delegate void UnitWasSpawned ();
}
