using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.GridSystem;
using SolroRel.Pathfinding;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Zones {
	public static class GridZoneController {
		/// <summary>
		/// A step may enter a walkable square that is empty or held by the walker's own side.
		/// </summary>
		public static bool WalkableForAllegiance(PathNode from, PathNode to, Allegiance allegiance) {
			ISquareScript square = DungeonController.GetSquareScript(to.x, to.z);
			if (square == null || !square.Walkable) return false;
			return !square.IsOccupied || square.OccupyingObject.Allegiance == allegiance;
		}

		/// <summary>
		/// The squares on the board that the component's area covers around the anchor, unrotated:
		/// Custom areas use the orthogonal pattern.
		/// </summary>
		public static List<GridPoint> GetDamageZoneGridPoints(GridPoint anchor, IAbilityComponent abilityComponent) {
			List<GridPoint> offsets = new List<GridPoint>();
			if (abilityComponent.AreaEffectType == AreaEffectType.Custom) {
				foreach (AreaEffectPoint point in abilityComponent.OrthogonalAreaEffect.Points)
					offsets.Add(point.GridPoint);
			}
			else {
				offsets = AreaEffectPattern.GetPattern(abilityComponent.AreaEffectType);
			}

			List<GridPoint> zone = new List<GridPoint>();
			foreach (GridPoint offset in offsets) {
				ISquareScript square = DungeonController.GetSquareScript(anchor + offset);
				if (square != null && square.Type == SquareType.Normal)
					zone.Add(square.GridPoint);
			}
			return zone;
		}

		public static void UpdateUnitFacing(UnitScript unit, GridPoint from, GridPoint to) {
			int dx = to.x - from.x;
			int dy = to.y - from.y;
			if (dx == 0 && dy == 0) return;
			unit.SetUnitFacing(Mathf.Atan2(dx, dy) * Mathf.Rad2Deg);
		}
	}
}
