using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Zones {
	/// <summary>
	/// Marks zones on the board with a coloured marker over each square.
	/// </summary>
	public class BoardInformationDisplay : MonoBehaviour {
		private static BoardInformationDisplay _instance;

		[SerializeField] private Image _zoneMarkerPrefab;

		private readonly List<Image> _markers = new List<Image>();

		private void Awake() {
			_instance = this;
		}

		public static void DrawMovementZone(List<GridPoint> gridPoints, Color color) {
			foreach (GridPoint gridPoint in gridPoints) {
				ISquareScript square = DungeonController.GetSquareScript(gridPoint);
				if (square == null) continue;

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
