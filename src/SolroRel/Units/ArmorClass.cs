/*
 * An enum type for unit armor classes, in the units namespace.
 */
namespace SolroRel.Units {
	public enum ArmorClass {
	}
}
