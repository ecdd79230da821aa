/*
 * The scene object for one square, holding its live state: coordinates and type from Setup, the
 * combat object on it, an obstacle flag, the current tile effect and a pathfinding node. Walkable
 * depends only on type and obstacle, while IsOpen also requires the square to be unoccupied.
 * Combat abilities aimed at the square are passed on to its occupant.
 */
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.Pathfinding;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.GridSystem {
	/// <summary>
	/// The square object DungeonController places for each square of the loaded grid.
	/// </summary>
	public class SquareScript : MonoBehaviour, ISquareScript {
		private int _x;
		private int _y;
		private SquareType _type;
		private bool _isCoveredByObstacle;
		private ICombatObject _occupyingObject;
		private ITileEffect _currentTileEffect;
		private PathNode _pathNode;

		public int X { get { return _x; } }
		public int Y { get { return _y; } }
		public GridPoint GridPoint { get { return new GridPoint(_x, _y); } }

		public SquareType Type { get { return _type; } }

		public bool Walkable { get; set; }
		public bool WasChecked { get; set; }
		public int CheckedWithSteps { get; set; }

		public bool IsOccupied { get { return _occupyingObject != null; } }
		public ICombatObject OccupyingObject { get { return _occupyingObject; } }
		public bool IsOccupiedByUnit { get { return _occupyingObject is IUnitScript; } }
		/// <summary>
		/// An Empty square is never open, whatever else holds.
		/// </summary>
		public bool IsOpen { get { return _type == SquareType.Normal && !IsOccupied && !_isCoveredByObstacle; } }

		public bool IsCoveredByObstacle { get { return _isCoveredByObstacle; } }

		public ITileEffect CurrentTileEffect { get { return _currentTileEffect; } }

		public Vector3 WorldPos { get { return transform.position; } }

		/// <summary>
		/// Walkable is only meaningful after this has set the type.
		/// </summary>
		public void Setup(int x, int y, SquareType type) {
			_x = x;
			_y = y;
			_type = type;
			ResetWalkable();
		}

		/// <summary>
		/// Any earlier occupant is replaced without being cleared; HeroFormationController clears
		/// both squares before a swap.
		/// </summary>
		public void Occupy(ICombatObject combatObject) {
			_occupyingObject = combatObject;
		}

		public void ClearOccupation() {
			_occupyingObject = null;
		}

		public void ResetWalkable() {
			// Occupation does not affect Walkable, so a square with a unit on it stays walkable.
			Walkable = _type == SquareType.Normal && !_isCoveredByObstacle;
		}

		public void SetObstacleStatus(bool isObstacle) {
			_isCoveredByObstacle = isObstacle;
			// Any Walkable value set from outside is overwritten here.
			ResetWalkable();
		}

		public void SetTileEffect(ITileEffect tileEffect) {
			_currentTileEffect = tileEffect;
		}

		public void ClearTileEffect() {
			_currentTileEffect = null;
		}

		public void SetPathNode(PathNode pathNode) {
			_pathNode = pathNode;
			// pathNode must not be null, as its node field is set to this square's game object.
			_pathNode.node = gameObject;
		}

		public void ResolveCombatAbility(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction) {
			// An ability aimed at an empty square has no effect.
			if (_occupyingObject != null)
				_occupyingObject.ResolveCombatAbilityAction(source, combatActionData, abilityAction);
		}
	}
}
