using SolroRel.Pathfinding;

namespace SolroRel.LineOfSightSystem {
	public static class LineOfSight {
		/// <summary>
		/// Walks the squares the straight line between the two square centres passes through and
		/// fails where a step crosses a wall or leaves the path nodes. A line through a corner
		/// goes diagonally, and is blocked when the corner is walled or walls close both sides of it.
		/// </summary>
		public static bool HasLineOfSightFromTo(GridPoint from, GridPoint to) {
			PathNode current = PathNode.GetPathNode(from.x, from.y);
			if (!current || !PathNode.GetPathNode(to.x, to.y)) return false;

			int nx = System.Math.Abs(to.x - from.x);
			int ny = System.Math.Abs(to.y - from.y);
			int sx = System.Math.Sign(to.x - from.x);
			int sy = System.Math.Sign(to.y - from.y);

			for (int ix = 0, iy = 0; ix < nx || iy < ny;) {
				int decision = (1 + 2 * ix) * ny - (1 + 2 * iy) * nx;
				PathNode next;
				if (decision == 0) {
					next = Step(current, sx, sy);
					if (next && !Step(Step(current, sx, 0), 0, sy) && !Step(Step(current, 0, sy), sx, 0)) return false;
					ix++;
					iy++;
				}
				else if (decision < 0) {
					next = Step(current, sx, 0);
					ix++;
				}
				else {
					next = Step(current, 0, sy);
					iy++;
				}
				if (!next) return false;
				current = next;
			}
			return true;
		}

		/// <summary>
		/// The linked neighbour one step away, or null when there is none or a wall cuts the link.
		/// </summary>
		private static PathNode Step(PathNode node, int dx, int dy) {
			if (!node) return null;
			foreach (PathNode neighbor in node.neighbors) {
				if (neighbor && neighbor.x == node.x + dx && neighbor.z == node.z + dy) return neighbor;
			}
			return null;
		}
	}
}
