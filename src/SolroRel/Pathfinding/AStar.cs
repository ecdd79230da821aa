/*
 * Finds grid paths over the static PathNode grid for a unit of a given allegiance. FindPath clears
 * the search lists and node flags, then ConnectStartToEnd runs a best-first search: it expands the
 * open node with the lowest F, scores neighbors by Manhattan step cost plus a turn penalty, and
 * records each node's parent. FindPath then walks the parents back from the end and reverses the
 * chain. Search state lives on the shared PathNode objects and in this component's lists, so only
 * one search can run at a time. A jump-point variant (ConnectStartToEndJPS, IdentifySuccessors,
 * FindNeighbors, Jump) tracks membership with the nodes' open and closed flags instead of list
 * lookups.
 */
using System.Collections.Generic;
using SolroRel.Zones;
using UnityEngine;

namespace SolroRel.Pathfinding {

    public class AStar : MonoBehaviour {
        [Header("Lists")]
        private List<PathNode> open = new List<PathNode>();
        /// <summary>
        /// Holds the nodes expanded during the latest search; FindPath clears it at the start of
        /// each search.
        /// </summary>
        public List<PathNode> closed = new List<PathNode>();
        public List<PathNode> checkedNodes = new List<PathNode>();

        /// <summary>
        /// Unit steps in the same order as PathNode.neighbors (up, right, down, left, then the four
        /// diagonals), so a neighbor slot index doubles as a dirs index. For example, index 4 is
        /// (1,1), the up-right neighbor.
        /// </summary>
        private GridPoint[] dirs = new GridPoint[] {
        new GridPoint(0,1),
        new GridPoint(1,0),
        new GridPoint(0,-1),
        new GridPoint(-1,0),
        new GridPoint(1,1),
        new GridPoint(1,-1),
        new GridPoint(-1,-1),
        new GridPoint(-1,1) };

        /// <summary>
        /// Incremented on every Jump call, recursive calls included.
        /// </summary>
        private int jumps;

        public static AStar astar = null;

        /// <summary>
        /// The most recent Awake owns the static reference; its OnDestroy clears it.
        /// </summary>
        private void Awake() {
            astar = this;
        }

        /// <summary>
        /// Converts grid coordinates to nodes, runs the node search and maps the result back;
        /// GridPoint.y is used as the node's z index. A point off the grid or on a square with no
        /// node gives a null node, which throws once the node overload calls ResetParent on it.
        /// </summary>
        public List<GridPoint> FindPath(GridPoint start, GridPoint end, Allegiance walkingUnitFaction) {

            PathNode startNode = PathNode.GetPathNode(start.x, start.y);
            PathNode endNode = PathNode.GetPathNode(end.x, end.y);

            List<PathNode> pathedNodes = FindPath(startNode, endNode, walkingUnitFaction);
            List<GridPoint> gridpath = new List<GridPoint>();

            for (int i = 0; i < pathedNodes.Count; i++) {
                // Each node's x and z go into the GridPoint's two components, in that order.
                gridpath.Add(new GridPoint(pathedNodes[i].x, pathedNodes[i].z));
            }

            return gridpath;
        }

        public List<PathNode> FindPath(PathNode start, PathNode end, Allegiance walkingUnitFaction) {

            // Clears the lists and every node's open and closed flags so nothing from a previous
            // search counts as visited. G and parent on other nodes are left as they were; they
            // are overwritten when a node first joins open.
            open.Clear();
            closed.Clear();
            checkedNodes.Clear();
            PathNode.ResetNodeBools();
            // Kept in a field because ConnectStartToEnd reads it for every neighbor's walkability
            // test.
            this.walkingUnitFaction = walkingUnitFaction;

            // Clearing the start's parent makes the backward walk stop there; clearing the end's
            // parent means an unreached end yields no chain.
            start.ResetParent();
            end.ResetParent();

            // Allows at most 1000 expansions. Past that the search stops, and whatever parents
            // were set are used.
            ConnectStartToEnd(start, end, 1000);
            List<PathNode> pathNodes = new List<PathNode>();
            PathNode curNode = end;
            // Follows parent links from the end back toward the start, so the list is built
            // end-first.
            while (curNode != null) {
                pathNodes.Add(curNode);
                curNode = curNode.parent;
            }

            if (!NodeInList(pathNodes, end)) pathNodes.Insert(0, end);
            // If the end never got a parent, the chain is just the end, so the start is appended
            // and the result is start followed by end. When start and end are the same node, the
            // list holds that one node.
            if(!NodeInList(pathNodes, start)) pathNodes.Add(start);

            pathNodes.Reverse();
            return pathNodes;
        }

        private Allegiance walkingUnitFaction;

        /// <summary>
        /// Each pass scans open for the lowest F, moves that node to closed and stops when it
        /// matches the end. A neighbor costs its Manhattan distance from current (1 straight, 2
        /// diagonal), plus 0.5 when the step turns. It is skipped when a diagonal cuts a corner or
        /// the zone controller forbids the move; otherwise it is opened, or re-parented when its G
        /// gets cheaper.
        /// </summary>
        private void ConnectStartToEnd(PathNode start, PathNode end, int maxIterations) {
            open.Add(start);
            int iterations = 0;

            bool foundEnd = false;
            while (!foundEnd && open.Count > 0 && (iterations < maxIterations)) {
                iterations++;
                // The comparison is strict, so ties keep the earliest open entry.
                float minF = Mathf.Infinity;
                int minIndex = -1;

                //find the index of the node with the lowest F
                for (int i = 0; i < open.Count; i++) {
                    PathNode curNode = open[i];
                    if (curNode.F < minF) {
                        minF = curNode.F;
                        minIndex = i;
                    }
                }

                //get the node we are testing from it's index
                PathNode current = open[minIndex];

                //remove it from the open list and add it to the closed list
                //since all of it's successors have been checked

                open.RemoveAt(minIndex);
                closed.Add(current);

                if (current.Matches(end)) {
                    foundEnd = true;
                    break;
                }

                //loop through all of the neighbors
                for (int i = 0; i < current.neighbors.Length; i++) {
                    PathNode n = current.neighbors[i];

                    // Null slots are grid edges, squares without nodes, or links removed by walls.
                    if (!n) {
                        continue;
                    }

                    // Example: with current G at 3, a straight neighbor gets 4 and a diagonal
                    // neighbor gets 5, before the turn penalty.
                    float tempG = current.G + current.DistanceManhattan(n);

                    // prevent corner hugging by not allowing diagonals to be walked through
                    // if both surrounding squares are blocked
                    if (!DiagonalMovementAllowed(current, i)) {
                        continue;
                    }

                    // The end itself is exempt from the allegiance check, so a path can finish on
                    // a square the unit could not otherwise enter.
                    if (!n.Matches(end) && !GridZoneController.WalkableForAllegiance(current, n, walkingUnitFaction)) {
                        continue;
                    }

                    // The index i is both the neighbor slot and the dirs index, so this compares
                    // the step's direction with the one that reached current. The start has -1, so
                    // its first step always pays 0.5.
                    tempG += DirectionChangePenalty(current.fromParentDir, i);

                    bool isOpen = NodeInList(open, n);
                    bool isClosed = NodeInList(closed, n);

                    // A cheaper route to a node already in open replaces its G, parent, direction
                    // and F in place.
                    if (isOpen && tempG < n.G) {
                        n.G = tempG;
                        n.SetParent(current, i);
                        n.DoHeuristic(end);
                    }
                    else if (isClosed && tempG < n.G) {
                        // Closed nodes are never reopened, whether or not the new G is lower.
                        continue;
                    }
                    else if (!isOpen && !isClosed) {
                        // On a first visit, G, parent and F are set as the node joins open.
                        n.G = tempG;

                        open.Add(n);
                        n.SetParent(current, i);
                        n.DoHeuristic(end);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lowest-F selection as ConnectStartToEnd, but tracks membership with the
        /// nodes' open and closed flags, has no iteration cap, and takes successors from
        /// IdentifySuccessors.
        /// </summary>
        private void ConnectStartToEndJPS(PathNode start, PathNode end) {
            open.Add(start);

            bool foundEnd = false;
            while (!foundEnd && open.Count > 0) {
                float minF = Mathf.Infinity;
                int minIndex = -1;

                //find the index of the node with the lowest F
                for (int i = 0; i < open.Count; i++) {
                    PathNode curNode = open[i];
                    if (curNode.F < minF) {
                        minF = curNode.F;
                        minIndex = i;
                    }
                }

                //get the node we are testing from it's index
                PathNode current = open[minIndex];

                //remove it from the open list and add it to the closed list
                //since all of it's successors have been checked

                open.RemoveAt(minIndex);
                closed.Add(current);
                // IdentifySuccessors reads these flags; FindPath clears them through
                // PathNode.ResetNodeBools.
                current.open = false;
                current.closed = true;

                if (current.Matches(end)) {
                    foundEnd = true;
                    break;
                }

                IdentifySuccessors(current, start, end);
            }
        }

        /// <summary>
        /// For each pruned neighbor, Jump scans from current in that direction to the next jump
        /// point. A point found that is not closed is added to open, or re-parented when its new G
        /// is lower.
        /// </summary>
        private void IdentifySuccessors(PathNode current, PathNode start, PathNode end) {
            List<PathNode> neighbors = FindNeighbors(current, start, end);
            PathNode jumpPoint;

            PathNode centerNode = current;


            for (int i = 0; i < neighbors.Count; i++) {
                PathNode n = neighbors[i];
                if (!n) continue;

                int nX = n.x;
                int nY = n.z;
                jumpPoint = Jump(nX, nY, centerNode.x, centerNode.z, start, end);

                if (jumpPoint != null) {
                    bool jpIsClosed = jumpPoint.closed;
                    if (jpIsClosed) continue;
                    float g = current.G + current.DistanceManhattan(n);
                    bool jpIsOpen = jumpPoint.open;

                    if (!jpIsOpen || g < jumpPoint.G) {
                        jumpPoint.G = g;
                        jumpPoint.F = jumpPoint.G + jumpPoint.DistanceManhattan(end);
                        jumpPoint.SetParent(centerNode, i);

                        if (!jpIsOpen) {
                            open.Add(jumpPoint);
                            jumpPoint.open = true;
                        }
                        else {
                            // the only time we're resetting this is if our G is lower, so move it to the front
                            open.Remove(jumpPoint);
                            open.Insert(0, jumpPoint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prunes by the direction of travel from parent to current, keeping only the natural next
        /// cells and any forced neighbors beside blocked cells. Without a parent it returns all
        /// eight neighbor slots, nulls included.
        /// </summary>
        private List<PathNode> FindNeighbors(PathNode current, PathNode start, PathNode end) {
            List<PathNode> pruned = new List<PathNode>();


            if (current.parent != null) {
                int x = current.parent.x;
                int z = current.parent.z;
                int cx = current.x;
                int cz = current.z;
                // dx and dz form the unit direction of travel, each -1, 0 or 1. With the parent at
                // (2,5) and current at (5,5), dx = 3/3 = 1 and dz = 0/1 = 0, so the horizontal
                // branch runs; the max with 1 avoids dividing by zero on an axis that did not
                // change.
                int dx = (cx - x) / Mathf.Max(Mathf.Abs(cx - x), 1);
                int dz = (cz - z) / Mathf.Max(Mathf.Abs(cz - z), 1);

                if (dx != 0 && dz != 0) {
                    // diagonal
                    if (Walkable(cx, cz + dz)) pruned.Add(PathNode.GetPathNode(cx, cz + dz));
                    if (Walkable(cx + dx, cz)) pruned.Add(PathNode.GetPathNode(cx + dx, cz));
                    // The diagonal cell is kept when either orthogonal cell toward it is walkable.
                    if (Walkable(cx, cz + dz) || Walkable(cx + dx, cz)) pruned.Add(PathNode.GetPathNode(cx + dx, cz + dz));
                    if (!Walkable(cx - dx, cz) && Walkable(cx, cz + dz)) pruned.Add(PathNode.GetPathNode(cx - dx, cz + dz));
                    if (!Walkable(cx, cz - dz) && Walkable(cx + dx, cz)) pruned.Add(PathNode.GetPathNode(cx + dx, cz - dz));
                }
                else if (dx == 0) {
                    if (Walkable(cx, cz + dz)) {
                        pruned.Add(PathNode.GetPathNode(cx, cz + dz));
                        // A blocked side cell makes the diagonal ahead on that side a forced
                        // neighbor.
                        if (!Walkable(cx + 1, cz)) pruned.Add(PathNode.GetPathNode(cx + 1, cz + dz));
                        if (!Walkable(cx - 1, cz)) pruned.Add(PathNode.GetPathNode(cx - 1, cz + dz));
                    }
                }
                else {
                    if (Walkable(cx + dx, cz)) {
                        pruned.Add(PathNode.GetPathNode(cx + dx, cz));
                        if (!Walkable(cx, cz + 1)) pruned.Add(PathNode.GetPathNode(cx + dx, cz + 1));
                        if (!Walkable(cx, cz - 1)) pruned.Add(PathNode.GetPathNode(cx + dx, cz - 1));
                    }
                }
            }
            else {
                List<PathNode> neighbors = new List<PathNode>();
                for (int i = 0; i < current.neighbors.Length; i++) {
                    neighbors.Add(current.neighbors[i]);
                }

                return neighbors;
            }

            return pruned;
        }

        /// <summary>
        /// Scans recursively from (pX,pY) through (x,y), repeating the same offset. It stops at the
        /// end, at a cell with a forced neighbor, or, on a diagonal, at a cell from which a
        /// straight scan finds one; it returns null once it leaves walkable cells. The y arguments
        /// are node z coordinates, and recursion depth grows with the length of open runs.
        /// </summary>
        private PathNode Jump(int x, int y, int pX, int pY, PathNode start, PathNode end) {

            jumps++;

            int dx = x - pX;
            int dy = y - pY;
            PathNode node = PathNode.GetPathNode(x, y);

            // Off-grid cells and squares without nodes stop the scan.
            if (!Walkable(x, y)) return null;
            if (node == end) {
                return node;
            }

            // check for forced neighbors along the diagonal
            if (dx != 0 && dy != 0) {
                if ((Walkable(x - dx, y + dy) && !Walkable(x - dx, y)) || (Walkable(x + dx, y - dy) && !Walkable(x, y - dy))) return node;
            }
            // check for forced neighbors along the horizontal/vertical
            else if (dx != 0) {
                if ((Walkable(x + dx, y + 1) && !Walkable(x, y + 1)) || (Walkable(x + dx, y - 1) && !Walkable(x, y - 1))) return node;
            }

            else {
                if ((Walkable(x + 1, y + dy) && !Walkable(x + 1, y)) || (Walkable(x - 1, y + dy) && !Walkable(x - 1, y))) return node;
            }

            // when moving diagonally, must check for vertical/horizontal jump points
            if (dx != 0 && dy != 0) {
                // A diagonal cell is itself a jump point when either straight scan from it finds
                // one.
                PathNode jump = Jump(x + dx, y, x, y, start, end);
                PathNode jumpY = Jump(x, y + dy, x, y, start, end);
                if (jump != null || jumpY != null) return node;
            }

            // moving diagonally, must make sure one of the vertical/horizontal neighbors is open
            // to allow for the path to be extended
            if (Walkable(x + dx, y) || Walkable(x, y + dy)) return Jump(x + dx, y + dy, x, y, start, end);

            return null;
        }

        /// <summary>
        /// Only checks whether a node exists at those coordinates; walls and allegiance are not
        /// consulted.
        /// </summary>
        private bool Walkable(int x, int y) {
            PathNode node = PathNode.GetPathNode(x, y);

            if (node == null) return false;

            return true;
        }

        /// <summary>
        /// Forbids a diagonal step when either orthogonal cell it passes between has no node. For
        /// example, up-right (index 4, dirs (1,1)) from (3,3) needs nodes at (3,4) and (4,3).
        /// Straight directions always pass.
        /// </summary>
        private bool DiagonalMovementAllowed(PathNode node, int dirIndex) {
            int x = node.x;
            int z = node.z;
            int dirX = dirs[dirIndex].x;
            int dirZ = dirs[dirIndex].y;

            if (dirX == 1 && dirZ == 1) {
                //if up or right are blocked
                if (!Walkable(x, z + 1)) return false;
                if (!Walkable(x + 1, z)) return false;
            }
            else if (dirX == 1 && dirZ == -1) {
                //if down or right are blocked
                if (!Walkable(x, z - 1)) return false;
                if (!Walkable(x + 1, z)) return false;
            }
            else if (dirX == -1 && dirZ == -1) {
                //if down or left are blocked
                if (!Walkable(x, z - 1)) return false;
                if (!Walkable(x - 1, z)) return false;
            }
            else if (dirX == -1 && dirZ == 1) {
                //if up or left are blocked
                if (!Walkable(x, z + 1)) return false;
                if (!Walkable(x - 1, z)) return false;
            }
            return true;
        }

        /// <summary>
        /// Adds 0.5 whenever the direction index differs from the one that reached the node, which
        /// favors straighter paths among routes of equal length.
        /// </summary>
        private float DirectionChangePenalty(int fromParentDir, int currentDir) {
            return fromParentDir != currentDir ? 0.5f : 0.0f;
        }

        private bool NodeIsAlive(PathNode node) {
            if (node == null) return false;
            return true;
        }

        private bool NodeIsAlive(int x, int y) {
            PathNode node = PathNode.GetPathNode(x, y);
            if (node == null) return false;
            return true;
        }

        /// <summary>
        /// PathNode does not override equality, so Contains compares references in a linear scan.
        /// </summary>
        private bool NodeInList(List<PathNode> list, PathNode n) {
            if (list.Contains(n)) return true;
            return false;
        }

        private int IndexOfNode(List<PathNode> list, PathNode n) {
            return list.IndexOf(n);
        }

        private PathNode GetNodeWithLowestF() {
            float minF = Mathf.Infinity;
            int minIndex = -1;

            //find the index of the node with the lowest F
            for (int i = 0; i < open.Count; i++) {
                PathNode curNode = open[i];
                if (curNode.F < minF) {
                    minF = curNode.F;
                    minIndex = i;
                }
            }
            return open[minIndex];
        }

        //return index of direction in GridPoint Directions to store as a parent direction
        public int GetDirIndex(GridPoint dir) {
            for (int i = 0; i < dirs.Length; i++) {
                if (dir == dirs[i]) {
                    return i;
                }
            }
            return -1;
        }

        private void OnDestroy() {
            if (astar == this)
                astar = null;
        }
    }
}
