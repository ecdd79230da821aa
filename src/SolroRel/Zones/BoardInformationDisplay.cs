using System.Collections.Generic;
using SolroRel.TileObjectives;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Zones {
	/// <summary>
	/// Marks zones on the board with a coloured marker over each square, and tells what is on the square
	/// under the pointer: a unit's abilities, else the tile effect lying there, else the objective.
	/// </summary>
	public class BoardInformationDisplay : MonoBehaviour {
		/// <summary>
		/// The static methods below use this instance and fail when none is awake.
		/// </summary>
		private static BoardInformationDisplay _instance;

		[SerializeField] private Image _zoneMarkerPrefab;

		private readonly List<Image> _markers = new List<Image>();

		private void Awake() {
			_instance = this;
		}

		private void OnEnable() {
			// The handler is subscribed only while enabled. Because the event is static, it would
			// otherwise keep calling this display after it is disabled.
			InputController.OnMouseEnteredNewSquare += MouseEnteredNewSquare;
		}

		private void OnDisable() {
			InputController.OnMouseEnteredNewSquare -= MouseEnteredNewSquare;
		}

		private void MouseEnteredNewSquare(ISquareScript square, GridPoint gridPoint) {
			// With no square under the pointer, or with the pointer over the UI, the shown tooltip
			// is left as it is.
			if (square == null || InputController.IsPointerOverUI) return;

			UnitScript unit = square.OccupyingObject as UnitScript;
			// A unit that is not a valid target does not block the square: the tile effect or the
			// objective is shown instead.
			if (unit != null && unit.IsValidTarget)
				Tooltips.ShowTooltip(unit.GetAllAbilities(), Input.mousePosition);
			else if (square.CurrentTileEffect != null)
				Tooltips.ShowTooltip(square.CurrentTileEffect, Input.mousePosition);
			else if (LevelObjectivesController.Objective != null)
				Tooltips.ShowObjectiveTooltip(LevelObjectivesController.Objective);
		}

		public static void DrawMovementZone(List<GridPoint> gridPoints, Color color) {
			foreach (GridPoint gridPoint in gridPoints) {
				ISquareScript square = DungeonController.GetSquareScript(gridPoint);
				// Grid points without a square are skipped.
				if (square == null) continue;

				// Markers add up across calls and stay until ClearAll.
				Image marker = Instantiate(_instance._zoneMarkerPrefab);
				marker.transform.SetParent(_instance.transform, true);
				marker.transform.position = square.WorldPos;
				marker.color = color;
				_instance._markers.Add(marker);
			}
		}

		public static void ClearAll() {
			foreach (Image marker in _instance._markers)
				Destroy(marker.gameObject);
			_instance._markers.Clear();
		}

		private void OnDestroy() {
			if (_instance == this) _instance = null;
		}
	}
}
