/*
 * Grid coordinates as a value type with component-wise arithmetic and equality by x and y.
 */
using System;

namespace SolroRel
{
	/// <summary>
	/// A square's coordinates on the grid; a value, compared by x and y.
	/// </summary>
	[Serializable]
	public struct GridPoint
	{
		public int x;
		public int y;

		public GridPoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Equals(object) defers to ==, so List.Contains and similar lookups agree with ==.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is GridPoint && this == (GridPoint)obj;
		}

		public override int GetHashCode()
		{
			// Equal points give equal hashes, so points can be used as dictionary keys.
			return HashCode.Combine(x, y);
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}

		/// <summary>
		/// For example, (1,2) + (3,-1) gives (4,1).
		/// </summary>
		public static GridPoint operator +(GridPoint a, GridPoint b)
		{
			return new GridPoint(a.x + b.x, a.y + b.y);
		}

		public static GridPoint operator -(GridPoint a, GridPoint b)
		{
			return new GridPoint(a.x - b.x, a.y - b.y);
		}

		public static bool operator ==(GridPoint a, GridPoint b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(GridPoint a, GridPoint b)
		{
			return !(a == b);
		}
	}
}
