/*
 * Square built by SquaresGridData from its stored types; coordinates and type are fixed once
 * constructed.
 */
namespace SolroRel.GridSystem
{
	public class Square : ISquare
	{
		private GridPoint _gridPoint;
		private SquareType _type;

		public Square(GridPoint gridPoint, SquareType type)
		{
			_gridPoint = gridPoint;
			_type = type;
		}

		public GridPoint GridPoint { get { return _gridPoint; } }
		public SquareType Type { get { return _type; } }
	}
}
