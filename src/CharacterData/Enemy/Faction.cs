/*
 * Enumerates the factions that enemy summary and unit data choose from.
 */
namespace CharacterData.Enemy {
	public enum Faction {
	}
}
