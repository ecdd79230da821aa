/*
 * Eight compass directions numbered 0 to 7, then Center 8 and None 9.
 */
namespace SolroRel
{
	public enum NavDir {
		North,
		NorthEast,
		East,
		SouthEast,
		South,
		SouthWest,
		West,
		NorthWest,
		Center,
		None
	}
}
