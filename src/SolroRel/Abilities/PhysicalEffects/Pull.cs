/*
 * Pulls every unit that stands on the action's target squares toward the acting unit. Targets are
 * handled nearest first, so nearer units move and claim landing squares before farther ones. For
 * each target, the candidate squares are open squares inside the box between source and target
 * that the source can see and that lie within distance steps of the target. The candidate closest
 * to the square next to the source, on the target's side, is chosen. Occupation is moved, a
 * 0.2-second slide starts, and the action waits that long after resolving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Combat;
using SolroRel.Units;
using SolroRel.LineOfSightSystem;
using SolroRel.GridSystem;
using Selvefen.Animation;

namespace SolroRel.Abilities.PhysicalEffects
{
	public class Pull : PhysicalEffect
	{
		/// <summary>
		/// Maximum number of steps a target may move, counting diagonal steps as one.
		/// </summary>
		protected int distance = 1;

		public Pull(int distance)
		{
			this.distance = distance;
			name = string.Format("Pull {0}", distance);
		}

		public int Distance { get { return distance; } }

		public override void Resolve(CombatAction combatAction)
		{
			if (!(combatAction.Source is IUnitScript))
				return;

			IUnitScript self = combatAction.Source as IUnitScript;

			if (combatAction.targetSquares.Length == 0)
				return;

			// Only squares holding a unit produce a target; empty squares and non-unit objects are
			// skipped.
			List<IUnitScript> targets = new List<IUnitScript>();
			for (int i = 0; i < combatAction.targetSquares.Length; i++)
			{
				if (combatAction.targetSquares[i].IsOccupiedByUnit)
				{
					targets.Add(combatAction.targetSquares[i].OccupyingObject as IUnitScript);
				}
			}

			Debug.Log(string.Format("Found {0} targets for Pull action.", targets.Count));

			if (targets.Count == 0)
				return;

			GridPoint gridCenter = self.GridPoint;
			Vector3 centerPos = self.WorldPos;

			// Sorted by world distance to the source, nearest first.
			targets = targets.OrderBy(x => Vector3.Distance(centerPos, x.WorldPos)).ToList();

			for (int i = 0; i < targets.Count; i++)
			{
				IUnitScript target = targets[i];

				// Landing squares come only from the rectangle spanned by the source and the
				// target, inclusive, and at most distance steps from the target. A pulled unit
				// therefore never ends up outside that box.
				List<ISquareScript> landingSquares = GetValidLandingSquares(gridCenter, target.CurrentSquare.GridPoint);
				landingSquares = landingSquares.Where(x => Mathf.Max(Mathf.Abs(x.GridPoint.x - target.GridPoint.x), Mathf.Abs(x.GridPoint.y - target.GridPoint.y)) <= distance).ToList();

				// A target with no candidate stays where it is, and the remaining targets are
				// still handled.
				if (landingSquares.Count == 0)
				{
					continue;
				}

				// Example: source at (0,0) and target at (4,-2) give a dir of (4,-2), clamped to
				// (1,-1), so the pull point is (1,-1), the square next to the source on the
				// target's side.
				GridPoint dir = target.CurrentSquare.GridPoint - gridCenter;
				dir.x = Mathf.Clamp(dir.x, -1, 1);
				dir.y = Mathf.Clamp(dir.y, -1, 1);

				//start pulling closer!
				GridPoint pullTowardsPoint = gridCenter + dir;
				// The grid x and y go straight into world x and z, and this position is compared
				// against each square's WorldPos.
				Vector3 pullTowardsPos = new Vector3(pullTowardsPoint.x, 0f, pullTowardsPoint.y);

				landingSquares = landingSquares.OrderBy(x => Vector3.Distance(pullTowardsPos, x.WorldPos)).ToList();

				// The closest candidate wins; LINQ OrderBy is stable, so ties keep the scan order
				// (x outer, y inner).
				ISquareScript endingSquare = landingSquares[0];
				if (endingSquare != null)
				{
					ISquareScript startingSquare = target.CurrentSquare;
					startingSquare.ClearOccupation();

					endingSquare.Occupy(target);
					target.SetSquare(endingSquare);

					Animate.LocalPosition(target.transform, target.CurrentSquare.WorldPos, 0.2f);

					Debug.Log(string.Format("\tCombat Log: {0} has pulled {1} closer to them!", self.Name, target.Name));
				}
			}

			combatAction.SetDelayAfterResolve(0.2f);
		}

		/// <summary>
		/// Scans the inclusive rectangle between the two grid points and keeps squares that exist,
		/// are open and can be seen from the source. Example: source (0,0) and target (2,3) check
		/// 3x4 = 12 squares.
		/// </summary>
		private List<ISquareScript> GetValidLandingSquares(GridPoint sourceGridPoint, GridPoint targetGridPoint)
		{
			List<ISquareScript> landingSquares = new List<ISquareScript>();

			int minX = Mathf.Min(sourceGridPoint.x, targetGridPoint.x);
			int maxX = Mathf.Max(sourceGridPoint.x, targetGridPoint.x);
			int minY = Mathf.Min(sourceGridPoint.y, targetGridPoint.y);
			int maxY = Mathf.Max(sourceGridPoint.y, targetGridPoint.y);

			//now go through that square and find valid landing squares
			for (int i = minX; i < maxX + 1; i++)
			{
				for (int j = minY; j < maxY + 1; j++)
				{
					ISquareScript ss = DungeonController.GetSquareScript(i, j);
					if (ss == null || !ss.IsOpen)
						continue;

					bool hasLoS = LineOfSight.HasLineOfSightFromTo(sourceGridPoint, ss.GridPoint);
					if (!hasLoS)
						continue;

					landingSquares.Add(ss);
				}
			}

			return landingSquares;
		}
	}
}
