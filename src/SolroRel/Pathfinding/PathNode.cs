/*
 * Grid nodes for pathfinding, kept in one static 2D array shared by every caller.
 * GeneratePathNodes builds that array from a square grid: it creates nodes only for Normal
 * squares, hands each node to its square script, then fills each node's eight neighbor slots in
 * up, right, down, left, up-right, down-right, down-left, up-left order. The wall overload then
 * nulls the slots blocked by active wall segments. Search code reads and writes the per-node
 * fields G, F, parent, fromParentDir, open and closed, so those values belong to whichever search
 * ran last. Coordinates outside the array and non-Normal squares read as null through GetPathNode.
 */
using UnityEngine;

using SolroRel.GridSystem;

namespace SolroRel.Pathfinding {
    public class PathNode {
        public int x, z;
        private int TERRAIN;
        public GameObject node;
        public PathNode parent;
        /// <summary>
        /// G is the cost from the start; F is G plus the Manhattan estimate to the target that
        /// DoHeuristic sets.
        /// </summary>
        public float G, F;

        /// <summary>
        /// Flags for jump-point search; ResetNodeBools clears them on every node.
        /// </summary>
        public bool open, closed;

        private Vector3 position = Vector3.zero;
        /// <summary>
        /// Empty until GeneratePathNodes fills it. Slot order matches AStar's direction table, and
        /// a null slot means no passable link.
        /// </summary>
        public PathNode[] neighbors = new PathNode[0];
        /// <summary>
        /// Index of the direction used to step here from the parent, or -1 when there is no parent.
        /// </summary>
        public int fromParentDir = -1;

        /// <summary>
        /// Indexed [x, z]. It starts empty, so every lookup returns null before a grid is
        /// generated.
        /// </summary>
        public static PathNode[,] groundNodes = new PathNode[0, 0];

        public PathNode(int x, int z, Vector3 position) {
            this.x = x;
            this.z = z;
            this.position = position;
        }

        public Vector3 GetWorldPos() {
            return this.position;
        }

        public bool NodeInNeighbors(PathNode n) {
            for (int i = 0; i < neighbors.Length; i++) {
                if (neighbors[i] == n) return true;
            }
            return false;
        }

        /// <summary>
        /// Compares grid coordinates only, so two node objects at the same cell match.
        /// </summary>
        public bool Matches(PathNode n) {

            return (this.x == n.x && this.z == n.z);
        }

        /// <summary>
        /// Called on a search's start and end so neither carries a parent from an earlier run.
        /// </summary>
        public void ResetParent() {
            F = 0;
            G = 0;
            parent = null;
            fromParentDir = -1;
        }

        public void SetParent(PathNode n, int dirIndex) {
            parent = n;
            fromParentDir = dirIndex;
        }

        public float GetTerrainCost() {
            return 1.0f;
        }

        public void DoHeuristic(PathNode n) {
            F = G + DistanceManhattan(n);
        }

        //DISTANCE STUFF
        public float DistanceManhattan(PathNode n) {
            // Example: from (1,1) to (4,3) the distance is 3 + 2 = 5; a diagonal neighbor is
            // always 2 away.
            return Mathf.Abs(n.x - this.x) + Mathf.Abs(n.z - this.z);
        }

        /// <summary>
        /// Bounds-checked lookup. With a 10 by 8 grid, both (10,0) and (0,-1) return null.
        /// </summary>
        public static PathNode GetPathNode(int x, int y) {
            if (x > groundNodes.GetLength(0) - 1) return null;
            if (x < 0) return null;
            if (y > groundNodes.GetLength(1) - 1) return null;
            if (y < 0) return null;

            return groundNodes[x, y];
        }

        public static int GetLength(int dimension) {
            return groundNodes.GetLength(dimension);
        }

        /* Reset PathNode Array */

        public static void ClearPathNodes() {
            // Afterward every GetPathNode call returns null until nodes are generated again.
            groundNodes = new PathNode[0, 0];
        }

        /* 
         * Clear all PathNodes closed and open Bools
         */

        public static void ResetNodeBools() {
            for (int i = 0; i < groundNodes.GetLength(0); i++) {
                for (int j = 0; j < groundNodes.GetLength(1); j++) {
                    PathNode node = GetPathNode(i, j);
                    if (node != null) {
                        node.closed = false;
                        node.open = false;
                    }
                }
            }
        }

        /* Generate All Possible PathNodes From Given Square Grid2D */

        public static void GeneratePathNodes(ISquare[,] squares, ISquareScript[,] squaresScripts, float nodeSpacing) {
            // The array takes the squares' dimensions. Each Normal square gets a node at (i *
            // nodeSpacing, 0, j * nodeSpacing), so spacing 2 puts node (3,4) at (6,0,8); every
            // other cell stays null. squaresScripts must cover every Normal cell.
            groundNodes = new PathNode[squares.GetLength(0), squares.GetLength(1)];

            for (int i = 0; i < squares.GetLength(0); i++) {
                for (int j = 0; j < squares.GetLength(1); j++) {
                    if (squares[i, j].Type != SquareType.Normal) continue;

                    Vector3 pathNodePosition = new Vector3(i * nodeSpacing, 0.0f, j * nodeSpacing);
                    PathNode node = new PathNode(i, j, pathNodePosition);

                    groundNodes[i, j] = node;
                    squaresScripts[i, j].SetPathNode(node);
                }
            }

            //Link each node to its eight surrounding nodes
            for (int i = 0; i < groundNodes.GetLength(0); i++) {
                // Linking runs only after all nodes exist, so GetPathNode can see nodes on later
                // rows; out-of-range and missing cells become null slots.
                for (int j = 0; j < groundNodes.GetLength(1); j++) {
                    PathNode node = groundNodes[i, j];
                    if (node) {
                        node.neighbors = new PathNode[]{
                                 GetPathNode(i, j+1), //up
                                 GetPathNode(i+1,j), //right
                                 GetPathNode(i, j-1), //down
                                 GetPathNode(i-1,j), //left
                                 //Diagonals
                                 GetPathNode(i+1, j+1), //up right
                                 GetPathNode(i+1, j-1), //down right
                                 GetPathNode(i-1, j-1), //down left
                                 GetPathNode(i-1, j+1) }; //up left

                    }
                }
            }
        }

        /// <summary>
        /// Creates and links nodes the same way as the other overload, then cuts links using a wall
        /// grid at twice the node resolution.
        /// </summary>
        public static void GeneratePathNodes(Square[,] squares, ISquareScript[,] squaresScripts, WallSegment[,] wallSegments, float nodeSpacing, GameObject nodePrefab) {
            groundNodes = new PathNode[squares.GetLength(0), squares.GetLength(1)];

            for (int i = 0; i < squares.GetLength(0); i++) {
                for (int j = 0; j < squares.GetLength(1); j++) {
                    if (squares[i, j].Type != SquareType.Normal) continue;

                    Vector3 pathNodePosition = new Vector3(i * nodeSpacing, 0.0f, j * nodeSpacing);
                    PathNode node = new PathNode(i, j, pathNodePosition);

                    groundNodes[i, j] = node;
                    squaresScripts[i, j].SetPathNode(node);
                }
            }

            //Link each node to its eight surrounding nodes
            for (int i = 0; i < groundNodes.GetLength(0); i++) {
                for (int j = 0; j < groundNodes.GetLength(1); j++) {
                    PathNode node = groundNodes[i, j];
                    if (node) {
                        node.neighbors = new PathNode[]{
                                 GetPathNode(i, j+1), //up
                                 GetPathNode(i+1,j), //right
                                 GetPathNode(i, j-1), //down
                                 GetPathNode(i-1,j), //left
                                 //Diagonals
                                 GetPathNode(i+1, j+1), //up right
                                 GetPathNode(i+1, j-1), //down right
                                 GetPathNode(i-1, j-1), //down left
                                 GetPathNode(i-1, j+1) }; //up left

                    }
                }
            }

            //Remove neighbors based on Walls
            for (int i = 0; i < groundNodes.GetLength(0); i++) {
                for (int j = 0; j < groundNodes.GetLength(1); j++) {
                    PathNode node = groundNodes[i, j];
                    if (!node) {
                        continue;
                    }

                    // Cardinal Wall Segments
                    int x = (i * 2) + 1;
                    int z = (j * 2) + 1;
                    // Node (i,j) sits at the odd wall-grid cell (2i+1, 2j+1), and its eight
                    // surrounding wall cells line up with its eight neighbor slots. Indices reach
                    // 2i+2 and 2j+2, so wallSegments needs at least 2*width+1 by 2*height+1
                    // entries.
                    WallSegment up      = wallSegments[x, z + 1];
                    WallSegment right   = wallSegments[x + 1, z];
                    WallSegment down    = wallSegments[x, z - 1];
                    WallSegment left    = wallSegments[x - 1, z];

                    // Diagonal Wall Segments
                    WallSegment uRight  = wallSegments[x + 1, z + 1];
                    WallSegment dRight  = wallSegments[x + 1, z - 1];
                    WallSegment dLeft   = wallSegments[x - 1, z - 1];
                    WallSegment uLeft   = wallSegments[x - 1, z + 1];

                    // A shared wall cuts the link both ways. Node (i,j)'s up cell (2i+1, 2j+2) is
                    // the down cell of node (i,j+1), and its up-right cell (2i+2, 2j+2) is the
                    // down-left cell of node (i+1,j+1).
                    if (up.active)      node.neighbors[0] = null; // up
                    if (right.active)   node.neighbors[1] = null; // right
                    if (down.active)    node.neighbors[2] = null; // down
                    if (left.active)    node.neighbors[3] = null; // left
                    if (uRight.active)  node.neighbors[4] = null; // up right
                    if (dRight.active)  node.neighbors[5] = null; // down right
                    if (dLeft.active)   node.neighbors[6] = null; // down left
                    if (uLeft.active)   node.neighbors[7] = null; // up left
                }
            }
        }

        /// <summary>
        /// Lets code write if (node) or if (!node) as a null test. The == inside compares
        /// references, since PathNode defines no == of its own.
        /// </summary>
        public static implicit operator bool(PathNode instance) {
            return !(instance == null);
        }
    }
}
