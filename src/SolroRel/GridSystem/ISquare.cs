/*
 * Read-only view of one grid square: its coordinates and type.
 */
namespace SolroRel.GridSystem {
	public interface ISquare {
		GridPoint GridPoint { get; }
		SquareType Type { get; }
	}
}
