/*
 * Spawn placement rules, numbered 0 to 3 from Strick to Force.
 */
namespace SolroRel.Abilities {
	public enum SpawnLocationRequirement {
		Strick,
		CenterStrick,
		Nearest,
		Force
	}
}
