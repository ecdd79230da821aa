/*
 * Pushes every unit standing on the action's target squares straight away from the acting unit,
 * moving up to distance squares along the clamped direction. Targets are handled farthest first,
 * so an outer unit moves out before a nearer one is pushed into its path. Each target slides over
 * 0.2 seconds, and the action waits that long after resolving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Combat;
using SolroRel.Units;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;
using Selvefen.Animation;

namespace SolroRel.Abilities.PhysicalEffects
{
    public class Push : PhysicalEffect
    {
		protected int distance = 1;

		public Push(int distance)
		{
			this.distance = distance;
			name = string.Format("Push {0}", distance);
		}

		public int Distance { get { return distance; } }

		public override void Resolve(CombatAction combatAction)
		{
			if (!(combatAction.Source is IUnitScript))
				return;

			IUnitScript self = combatAction.Source as IUnitScript;
			if (combatAction.targetSquares.Length == 0)
				return;

			List<IUnitScript> targets = new List<IUnitScript>();
			for (int i = 0; i < combatAction.targetSquares.Length; i++)
			{
				if (combatAction.targetSquares[i].IsOccupiedByUnit)
				{
					targets.Add(combatAction.targetSquares[i].OccupyingObject as IUnitScript);
				}
			}

			if (targets.Count == 0)
				return;

			GridPoint gridCenter = self.GridPoint;
			Vector3 centerPos = self.WorldPos;

			targets = targets.OrderByDescending(x => Vector3.Distance(centerPos, x.WorldPos)).ToList();

			for (int i = 0; i < targets.Count; i++)
			{
				IUnitScript target = targets[i];

				GridPoint dir = target.CurrentSquare.GridPoint - gridCenter;
				dir.x = Mathf.Clamp(dir.x, -1, 1);
				dir.y = Mathf.Clamp(dir.y, -1, 1);

				ISquareScript endingSquare = target.CurrentSquare;
				// Advances one square per step and stops at the first square that is missing, not
				// open or out of the source's line of sight, by setting d to 0. Example: distance
				// 3 and dir (1,0) from (2,0) check (3,0), (4,0) and (5,0); if (4,0) is closed, the
				// unit ends on (3,0).
				for (int d = distance; d > 0; d--)
				{
					ISquareScript ss = DungeonController.GetSquareScript(endingSquare.GridPoint + dir);
					if (ss != null && ss.IsOpen && LineOfSight.HasLineOfSightFromTo(gridCenter, ss.GridPoint))
					{
						endingSquare = ss;
					}
					else
					{
						d = 0;
					}
				}

				// If no step succeeded, endingSquare is still the current square, so occupation is
				// cleared and set again on the same square and the log line still prints.
				if (endingSquare != null)
				{
					ISquareScript startingSquare = target.CurrentSquare;
					startingSquare.ClearOccupation();

					endingSquare.Occupy(target);
					target.SetSquare(endingSquare);

					Animate.LocalPosition(target.transform, target.CurrentSquare.WorldPos, 0.2f);

					Debug.Log(string.Format("\tCombat Log: {0} has pushed {1} away from them!", self.Name, target.Name));
				}
			}

			combatAction.SetDelayAfterResolve(0.2f);
		}
	}
}
