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
			return GetDamageZoneGridPoints(anchor, anchor, abilityComponent);
		}

		/// <summary>
		/// The squares the component covers when its user at the origin aims it at the target square.
		/// </summary>
		public static List<GridPoint> GetDamageZoneGridPoints(GridPoint origin, GridPoint target, IAbilityComponent abilityComponent) {
			return GetDamageZone(origin, target, abilityComponent).ConvertAll(point => point.GridPoint);
		}

		/// <summary>
		/// The covered squares, each with the damage modifier of its area square. A Directional
		/// component's area lies around its user and turns from facing north, or north-east for the
		/// diagonal pattern, to the nearest of the eight directions toward the target; any other
		/// lies around the target.
		/// </summary>
		public static List<AreaEffectPoint> GetDamageZone(GridPoint origin, GridPoint target, IAbilityComponent abilityComponent) {
			int eighths = 0;
			if (abilityComponent.AimingType == AimingType.Directional && origin != target)
				eighths = Mathf.RoundToInt(Mathf.Atan2(target.x - origin.x, target.y - origin.y) * Mathf.Rad2Deg / 45f);
			bool diagonal = (eighths & 1) != 0;
			int turns = ((eighths - (diagonal ? 1 : 0)) / 2 + 4) % 4;
			GridPoint anchor = abilityComponent.AimingType == AimingType.Directional ? origin : target;

			List<AreaEffectPoint> offsets = new List<AreaEffectPoint>();
			if (abilityComponent.AreaEffectType == AreaEffectType.Custom) {
				offsets = (diagonal ? abilityComponent.DiagonalAreaEffect : abilityComponent.OrthogonalAreaEffect).Points;
			}
			else {
				foreach (GridPoint offset in AreaEffectPattern.GetPattern(abilityComponent.AreaEffectType))
					offsets.Add(new AreaEffectPoint(offset, 0));
			}

			List<AreaEffectPoint> zone = new List<AreaEffectPoint>();
			foreach (AreaEffectPoint offset in offsets) {
				GridPoint turned = offset.GridPoint;
				for (int i = 0; i < turns; i++)
					turned = new GridPoint(turned.y, -turned.x);
				ISquareScript square = DungeonController.GetSquareScript(anchor + turned);
				if (square != null && square.Type == SquareType.Normal)
					zone.Add(new AreaEffectPoint(square.GridPoint, offset.value));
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
