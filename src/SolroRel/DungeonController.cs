/*
 * Builds the board for the tile that the game controller has loaded: one square object per grid
 * square, kept in an array that static lookups read by grid point, then the path nodes. Until
 * GenerateGrid runs, or once the controller is destroyed, every lookup returns null.
 */
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.GridSystem;
using SolroRel.Pathfinding;
using UnityEngine;

namespace SolroRel {
	/// <summary>
	/// Builds the board of the tile it is handed: one square object per grid square, one world unit
	/// apart (grid y is world z), and the path nodes linked around the tile's walls.
	/// </summary>
	public class DungeonController : MonoBehaviour {
		private const float SQUARE_SPACING = 1f;

		private static DungeonController _instance;

		[SerializeField] private SquareScript _squarePrefab;

		/// <summary>
		/// Starting empty makes lookups before GenerateGrid fall outside the bounds and return
		/// null.
		/// </summary>
		private ISquareScript[,] _squareScripts = new ISquareScript[0, 0];


		private void Awake() {
			_instance = this;
		}

		public static ISquareScript GetSquareScript(GridPoint gridPoint) {
			return GetSquareScript(gridPoint.x, gridPoint.y);
		}

		public static ISquareScript GetSquareScript(int x, int y) {
			if (_instance == null) return null;
			ISquareScript[,] squares = _instance._squareScripts;
			// On a 5×4 grid, (5,0) or (-1,2) returns null.
			if (x < 0 || y < 0 || x >= squares.GetLength(0) || y >= squares.GetLength(1)) return null;
			return squares[x, y];
		}

		public void GenerateGrid() {
			SquaresGridData gridData = GameController.Instance.LoadedTileData.GridData;
			Square[,] squares = gridData.Squares;
			_squareScripts = new ISquareScript[squares.GetLength(0), squares.GetLength(1)];

			for (int i = 0; i < squares.GetLength(0); i++) {
				for (int j = 0; j < squares.GetLength(1); j++) {
					// Grid square (2,3) lands at world (2,0,3).
					SquareScript squareScript = Instantiate(_squarePrefab, new Vector3(i * SQUARE_SPACING, 0f, j * SQUARE_SPACING), Quaternion.identity);
					squareScript.transform.SetParent(transform, true);
					squareScript.name = string.Format("Square ({0},{1})", i, j);
					squareScript.Setup(i, j, squares[i, j].Type);
					_squareScripts[i, j] = squareScript;
				}
			}

			// Runs after the loops, once the path nodes can be handed the filled square array.
			PathNode.GeneratePathNodes(squares, _squareScripts, gridData.WallSegments, SQUARE_SPACING, null);
		}

		private void OnDestroy() {
			if (_instance == this) _instance = null;
		}
	}
}
