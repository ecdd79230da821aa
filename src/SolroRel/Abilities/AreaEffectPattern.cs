/*
 * Describes area-of-effect shapes as sets of grid offsets. An instance built from IAreaEffectData
 * turns each tile's local location into whole-number x and y and keeps its damage modifier as the
 * point's value. Points hands callers a copy, so they cannot change the stored list. The static
 * GetPattern maps an AreaEffectType to a fresh list of GridPoint offsets, and Single builds an
 * instance that holds only the origin. Lance and sweep shapes extend along positive y from the
 * origin.
 */
using System;
using System.Collections.Generic;
using CharacterData.AreaEffect;

namespace SolroRel.Abilities
{
	public class AreaEffectPattern : IAreaEffectPattern
	{
		protected string patternName = "Area Effect Pattern";
		/// <summary>
		/// Starts empty, so an instance made with the parameterless constructor has zero points
		/// until something fills the list.
		/// </summary>
		protected List<AreaEffectPoint> areaEffectPoints = new List<AreaEffectPoint>();

		public AreaEffectPattern()
		{
			;
		}

		public AreaEffectPattern(IAreaEffectData areaEffectData)
		{
			areaEffectPoints = new List<AreaEffectPoint>();
			foreach (var tileData in areaEffectData.TileData)
			{
				// The casts truncate toward zero, so a local location of 1.7 becomes 1 and -0.5
				// becomes 0.
				areaEffectPoints.Add(new AreaEffectPoint((int)tileData.LocalTileLocation.x, 
					(int)tileData.LocalTileLocation.y, tileData.DamageModifier));
			}
		}

		public string Name { get { return patternName; } }
		/// <summary>
		/// Returns a new list on each call; AreaEffectPoint is a struct, so the elements are copied
		/// too, and edits to the result never reach the pattern.
		/// </summary>
		public List<AreaEffectPoint> Points { get { return new List<AreaEffectPoint>(areaEffectPoints); } }


		/// <summary>
		/// Builds a new instance on every access, holding one point at (0,0) with value 0; its name
		/// stays at the default.
		/// </summary>
		public static AreaEffectPattern Single
		{
			get
			{
				return new AreaEffectPattern() { areaEffectPoints = new List<AreaEffectPoint>() { new AreaEffectPoint(0, 0, 0) } };
			}
		}

		/// <summary>
		/// Always returns a newly built list, so callers may modify it. Single, Burst1, the Wave
		/// shapes and the default case include the origin (0,0), while the Cross, Lance and Sweep
		/// shapes leave it out.
		/// </summary>
		public static List<GridPoint> GetPattern(AreaEffectType areaEffect)
		{
			List<GridPoint> gridPoints = new List<GridPoint>();

			switch (areaEffect)
			{
				case AreaEffectType.Single:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 0)
					};
					break;
				// A 3x3 square centred on the origin, 9 points in all.
				case AreaEffectType.Burst1:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 0),
						new GridPoint(1, 0),
						new GridPoint(-1, 0),
						new GridPoint(0, 1),
						new GridPoint(1, 1),
						new GridPoint(-1, 1),
						new GridPoint(0, -1),
						new GridPoint(1, -1),
						new GridPoint(-1, -1)
					};
					break;
				// The four orthogonal neighbours only.
				case AreaEffectType.Cross1:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(1, 0),
						new GridPoint(-1, 0),
						new GridPoint(0, 1),
						new GridPoint(0, -1)
					};
					break;
				// Two steps in each orthogonal direction, 8 points.
				case AreaEffectType.Cross2:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(1, 0),
						new GridPoint(2, 0),
						new GridPoint(-1, 0),
						new GridPoint(-2, 0),
						new GridPoint(0, 1),
						new GridPoint(0, 2),
						new GridPoint(0, -1),
						new GridPoint(0, -2)
					};
					break;
				// Straight lines along +y that start one square away; the number in the name is
				// the length, so Lance2 covers y=1..2 and Lance5 covers y=1..5.
				case AreaEffectType.Lance2:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(0, 2),
					};
					break;
				case AreaEffectType.Lance3:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(0, 2),
						new GridPoint(0, 3),
					};
					break;
				case AreaEffectType.Lance5:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(0, 2),
						new GridPoint(0, 3),
						new GridPoint(0, 4),
						new GridPoint(0, 5),
					};
					break;
				// Rows three wide (x from -1 to 1): Sweep1 fills row y=1 (3 points), Sweep2 adds
				// y=2 (6 points), Sweep3 adds y=3 (9 points).
				case AreaEffectType.Sweep1:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(-1, 1),
						new GridPoint(1, 1)
					};
					break;
				case AreaEffectType.Sweep2:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(-1, 1),
						new GridPoint(1, 1),
						new GridPoint(0, 2),
						new GridPoint(-1, 2),
						new GridPoint(1, 2)
					};
					break;
				case AreaEffectType.Sweep3:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 1),
						new GridPoint(-1, 1),
						new GridPoint(1, 1),
						new GridPoint(0, 2),
						new GridPoint(-1, 2),
						new GridPoint(1, 2),
						new GridPoint(0, 3),
						new GridPoint(-1, 3),
						new GridPoint(1, 3)
					};
					break;
				// Covers the same 9 cells as Burst1.
				case AreaEffectType.Wave1:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 0),
						new GridPoint(1, 0),
						new GridPoint(-1, 0),
						new GridPoint(0, 1),
						new GridPoint(1, 1),
						new GridPoint(-1, 1),
						new GridPoint(0, -1),
						new GridPoint(1, -1),
						new GridPoint(-1, -1)
					};
					break;
				// The full 5x5 square from -2 to 2 on both axes, 25 points.
				case AreaEffectType.Wave2:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 0),
						new GridPoint(1, 0),
						new GridPoint(-1, 0),
						new GridPoint(0, 1),
						new GridPoint(1, 1),
						new GridPoint(-1, 1),
						new GridPoint(0, -1),
						new GridPoint(1, -1),
						new GridPoint(-1, -1),
						new GridPoint(0, 2),
						new GridPoint(0, -2),
						new GridPoint(1, 2),
						new GridPoint(1, -2),
						new GridPoint(-1, 2),
						new GridPoint(-1, -2),
						new GridPoint(2, 0),
						new GridPoint(2, 1),
						new GridPoint(2, -1),
						new GridPoint(2, 2),
						new GridPoint(2, -2),
						new GridPoint(-2, 0),
						new GridPoint(-2, 1),
						new GridPoint(-2, -1),
						new GridPoint(-2, 2),
						new GridPoint(-2, -2)
					};
					break;
				// Any other value falls back to the origin alone, the same as Single.
				default:
					gridPoints = new List<GridPoint>()
					{
						new GridPoint(0, 0)
					};
					break;
			}

			return gridPoints;
		}
	}
}
