using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.GridSystem
{
	/// <summary>
	/// A tile's squares and walls. The square types are stored row after row (index x + y * LengthX).
	/// Walls lie on the doubled grid, where square (x, y) is at (2x + 1, 2y + 1), the segments between
	/// two neighbouring squares at the points between them and the corners at even x and y; only the
	/// points of the active segments are stored.
	/// </summary>
	[Serializable]
	public class SquaresGridData
	{
		[SerializeField]
		private int _lengthX;

		[SerializeField]
		private int _lengthY;

		[SerializeField]
		private List<SquareType> _squareTypes = new List<SquareType>();

		[SerializeField]
		private List<GridPoint> _walls = new List<GridPoint>();

		private Square[,] _squares;
		private WallSegment[,] _wallSegments;


		public int LengthX { get { return _lengthX; } }
		public int LengthY { get { return _lengthY; } }

		public Square[,] Squares
		{
			get
			{
				if (_squares == null)
				{
					_squares = new Square[_lengthX, _lengthY];
					for (int x = 0; x < _lengthX; x++)
					{
						for (int y = 0; y < _lengthY; y++)
						{
							_squares[x, y] = new Square(new GridPoint(x, y), _squareTypes[x + y * _lengthX]);
						}
					}
				}

				return _squares;
			}
		}

		/// <summary>
		/// Indexed by doubled-grid point, (2 * LengthX + 1) by (2 * LengthY + 1).
		/// </summary>
		public WallSegment[,] WallSegments
		{
			get
			{
				if (_wallSegments == null)
				{
					_wallSegments = new WallSegment[_lengthX * 2 + 1, _lengthY * 2 + 1];
					for (int x = 0; x < _wallSegments.GetLength(0); x++)
					{
						for (int y = 0; y < _wallSegments.GetLength(1); y++)
						{
							_wallSegments[x, y] = new WallSegment { active = _walls.Contains(new GridPoint(x, y)) };
						}
					}
				}

				return _wallSegments;
			}
		}

		/// <summary>
		/// Null off the grid.
		/// </summary>
		public ISquare GetSquare(int x, int y)
		{
			if (x < 0 || y < 0 || x >= _lengthX || y >= _lengthY)
			{
				return null;
			}

			return Squares[x, y];
		}
	}
}
