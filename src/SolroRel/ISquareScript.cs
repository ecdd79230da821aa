using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Pathfinding;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel {
	/// <summary>
	///   This is the interface that SquareScript has inherited.
	/// </summary>
	/// <rationale>
	///   This is to reduced code duplication for when there is one important class that requires an alternate version that can't inherit..
	/// </rationale>
	public interface ISquareScript {
		int X { get; }
		int Y { get; }
		GridPoint GridPoint { get; }

		SquareType Type { get; }

		bool Walkable { get; set; }
		/// <summary>
		/// WasChecked and CheckedWithSteps are settable working state for searches over the grid.
		/// </summary>
		bool WasChecked { get; set; }
		int CheckedWithSteps { get; set; }

		bool IsOccupied { get; }
		ICombatObject OccupyingObject { get; }
		bool IsOccupiedByUnit { get; }
		bool IsOpen { get; }

		bool IsCoveredByObstacle { get; }

		ITileEffect CurrentTileEffect { get; }

		Vector3 WorldPos { get; }

		void Occupy(ICombatObject combatObject);

		void ClearOccupation();

		/// <summary>
		/// Restores Walkable after a search has changed it.
		/// </summary>
		void ResetWalkable();

		void SetObstacleStatus(bool isObstacle);

		void SetTileEffect(ITileEffect tileEffect);

		void ClearTileEffect();

		void SetPathNode(PathNode pathNode);

		/// <summary>
		/// Applies one combat action to this square's contents.
		/// </summary>
		void ResolveCombatAbility ( ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction );
	}
}
