/*
 * A grid offset paired with a value. Equality and hashing use only x and y, so two points that
 * differ only in value count as equal.
 */
using System;
using UnityEngine;

namespace SolroRel
{
	public struct AreaEffectPoint
	{
		public int x;
		public int y;
		public int value;

		public AreaEffectPoint(int x, int y, int value)
		{
			this.x = x;
			this.y = y;
			this.value = value;
		}

		public AreaEffectPoint(GridPoint gridPoint, int value)
		{
			this.x = gridPoint.x;
			this.y = gridPoint.y;
			this.value = value;
		}

		public GridPoint GridPoint { get { return new GridPoint(x, y); } }

		public static AreaEffectPoint Zero { get { return new AreaEffectPoint(0, 0, 0); } }

		/// <summary>
		/// Manhattan distance: (1,2) to (4,0) gives 3 + 2 = 5.
		/// </summary>
		public static int Distance(AreaEffectPoint a, AreaEffectPoint b)
		{
			return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
		}

		public override bool Equals(object obj)
		{
			try
			{
				// Unboxing an object of another type throws InvalidCastException, which is
				// rethrown with a message naming the expected type.
				return (x == ((AreaEffectPoint)(obj)).x && y == ((AreaEffectPoint)(obj)).y);
			}
			catch (InvalidCastException e)
			{
				throw new InvalidCastException("given obj was not of type AreaEffectPoint", e);
			}
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y);
		}

		public Vector3 ToVector3()
		{
			// Grid y becomes world z, and the height is 0.
			return new Vector3(x, 0, y);
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}

		public static bool operator ==(AreaEffectPoint a, AreaEffectPoint b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(AreaEffectPoint a, AreaEffectPoint b)
		{
			return !(a.Equals(b));
		}
	}
}
