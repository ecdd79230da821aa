namespace SolroRel.GridSystem {
	/// <summary>
	/// Normal squares make up the board; Empty squares are off the board.
	/// </summary>
	public enum SquareType {
		Empty,
		Normal
	}
}
