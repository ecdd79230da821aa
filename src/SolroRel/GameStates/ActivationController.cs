using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.CameraSystem;
using SolroRel.Combat;
using SolroRel.LineOfSightSystem;
using SolroRel.Pathfinding;
using SolroRel.TurnOrderSystem;
using SolroRel.UI;
using SolroRel.UI.Menus;
using SolroRel.Units;
using SolroRel.Units.UnitActions;
using SolroRel.Zones;

namespace SolroRel.GameStates
{
	/// <summary>
	/// The activation of one unit at a time during the primary phase: its move along a path within its
	/// movement range and its ability, each done once, or skipped. Human input and AI commands both come
	/// through here. After each step the phase hears that an action completed, and once the unit has
	/// neither step left, that its activation has ended.
	/// </summary>
	public class ActivationController
	{
		const float MOVE_STEP_DURATION = 0.2f;
		/// <summary>
		/// A secondary click shorter than this cancels; a longer hold was turning the camera.
		/// </summary>
		const float CANCEL_CLICK_DURATION = 0.3f;

		private static ActivationController _instance = null;

		public static event CombatObjectSetActive OnCombatObjectSetActive;
		public static event CombatObjectSetInactive OnCombatObjectSetInactive;

		private readonly PrimaryActivationPhase _phase;
		/// <summary>
		/// The human player whose turn it is; -1 on AI turns, which draw nothing and skip the checks
		/// made on a person's input.
		/// </summary>
		private int _playerIndex = -1;
		private UnitScript _activeUnit;
		private List<GridPoint> _movementZone = new List<GridPoint>();
		private List<GridPoint> _previewPath = new List<GridPoint>();
		private ISquareScript _mouseOverSquare;
		private IAbilityComponent _aimedAbility;
		private ISquareScript _aimTarget;
		private ISquareScript _confirmTarget;
		/// <summary>
		/// The next component of an ability whose earlier components have resolved.
		/// </summary>
		private IAbilityComponent _sequenceComponent;
		private UnitActivationType _unitActivationType = UnitActivationType.MoveThenAction;
		private bool _pendingAction;
		private bool _draggingActiveUnit;

		public ActivationController(PrimaryActivationPhase phase)
		{
			_phase = phase;
		}

		public static ActivationController Instance
		{
			get { return _instance; }
		}

		public UnitScript ActiveUnit
		{
			get { return _activeUnit; }
		}

		public bool Aiming
		{
			get { return _aimedAbility != null; }
		}

		public bool HasPendingActions
		{
			get { return _pendingAction; }
		}

		internal bool DraggingActiveUnit
		{
			get { return _draggingActiveUnit; }
		}

		private bool IsHumanTurn
		{
			get { return _playerIndex >= 0; }
		}

		#region Phase

		public void Start()
		{
			_instance = this;
		}

		public void End()
		{
			ClearAll();
			_instance = null;
		}

		public void StartNewTurn(int playerIndex)
		{
			_playerIndex = playerIndex;

			if (InputController.GamepadCursorMode) {
				CycleNext();
			}
		}

		public void ResetForNewTurn()
		{
			ClearAll();
			_pendingAction = false;
			_playerIndex = -1;
		}

		public void ClearAll()
		{
			ClearAim();
			StopDragging();
			_sequenceComponent = null;
			_unitActivationType = UnitActivationType.MoveThenAction;
			_movementZone.Clear();
			_previewPath.Clear();
			if (IsHumanTurn) {
				BoardInformationDisplay.ClearAll();
			}

			UnitScript unit = _activeUnit;
			_activeUnit = null;
			if (unit) {
				unit.SetToInactive();
			}
		}

		/// <summary>
		/// The item may have changed the unit's movement, so its zone is drawn again.
		/// </summary>
		public static void ConsumableActionFinished()
		{
			if (_instance != null && _instance._activeUnit) {
				_instance.UpdateMovementZone();
			}
		}

		public void CombatObjectSetActive(UnitScript unit)
		{
			if (OnCombatObjectSetActive != null) {
				OnCombatObjectSetActive(unit);
			}
		}

		public void CombatObjectSetInactive(UnitScript unit)
		{
			if (OnCombatObjectSetInactive != null) {
				OnCombatObjectSetInactive(unit);
			}
		}

		#endregion

		#region Active Unit

		/// <summary>
		/// A person may pick any unit of theirs that belongs to the turn's group and still has a step
		/// left, until they commit to one by making its first step.
		/// </summary>
		public void AttemptToSetActiveUnit(IUnitScript unit)
		{
			if (CanBecomeActive(unit as UnitScript)) {
				SetActiveUnit(unit as UnitScript);
			}
		}

		private bool CanBecomeActive(UnitScript unit)
		{
			return IsHumanTurn
				&& unit
				&& unit != _activeUnit
				&& unit.IsValidTarget
				&& unit.HasActionsLeft
				&& unit.Player != null && unit.Player.PlayerIndex == _playerIndex
				&& unit.UnitGroup != null && unit.UnitGroup.Type == TurnOrder.CurrentTokenType
				&& (_phase.ActiveUnitGroup == null || unit.UnitGroup == _phase.ActiveUnitGroup)
				&& !_phase.CommittedToActivation
				&& !_pendingAction;
		}

		public void SetUnitAsActiveCommand(IUnitScript unit)
		{
			SetActiveUnit(unit as UnitScript);
		}

		private void SetActiveUnit(UnitScript unit)
		{
			if (!unit || unit == _activeUnit) {
				return;
			}

			ClearAll();
			_activeUnit = unit;
			unit.SetToActive();
			UpdateMovementZone();
		}

		public void CycleNext()
		{
			Cycle(1);
		}

		public void CyclePrev()
		{
			Cycle(-1);
		}

		/// <summary>
		/// Selects the next unit in the unit list that could become active; selecting it makes it active.
		/// </summary>
		private void Cycle(int direction)
		{
			List<UnitScript> units = UnitController.GetUnits();
			int start = units.IndexOf(_activeUnit);
			if (start < 0) {
				start = direction > 0 ? -1 : units.Count;
			}
			for (int i = 1; i <= units.Count; i++) {
				UnitScript unit = units[((start + direction * i) % units.Count + units.Count) % units.Count];
				if (CanBecomeActive(unit)) {
					SelectionController.SelectUnit(unit, false);
					SimpleCameraControls.SetFollowTarget(unit.UnitGraphicsTransform);
					if (InputController.GamepadCursorMode) {
						InputController.MoveCursorToPoint(unit.GridPoint);
					}
					return;
				}
			}
		}

		#endregion

		#region Move

		/// <summary>
		/// The squares a person's active unit can end a move on; empty once it has moved.
		/// </summary>
		private void UpdateMovementZone()
		{
			_movementZone.Clear();
			_previewPath.Clear();
			if (IsHumanTurn && !_activeUnit.MovedThisTurn) {
				int range = _activeUnit.MovementRange;
				GridPoint start = _activeUnit.GridPoint;
				for (int x = start.x - range; x <= start.x + range; x++) {
					for (int y = start.y - range; y <= start.y + range; y++) {
						ISquareScript square = DungeonController.GetSquareScript(x, y);
						if (square != null && square.IsOpen && Distance(start, square.GridPoint) <= range) {
							List<ISquareScript> path = GetPath(square);
							if (path[path.Count - 1] == square) {
								_movementZone.Add(square.GridPoint);
							}
						}
					}
				}
			}
			UpdateDisplay();
		}

		/// <summary>
		/// The A* path from the active unit's square towards the target, none when A* finds no way there (the
		/// end keeps no parent), cut where it would cost more than the unit's movement range (a diagonal step
		/// costs 2, as A* weighs it), and back to the last square it may stand on. Starts with the unit's own
		/// square.
		/// </summary>
		private List<ISquareScript> GetPath(ISquareScript target)
		{
			List<ISquareScript> path = new List<ISquareScript> { _activeUnit.CurrentSquare };
			PathNode end = PathNode.GetPathNode(target.X, target.Y);
			if (!end) {
				return path;
			}

			List<GridPoint> points = AStar.astar.FindPath(_activeUnit.GridPoint, target.GridPoint, _activeUnit.Allegiance);
			int cost = 0;
			for (int i = 1; i < points.Count; i++) {
				cost += Distance(points[i - 1], points[i]);
				if (end.parent == null || cost > _activeUnit.MovementRange) {
					break;
				}
				path.Add(DungeonController.GetSquareScript(points[i]));
			}

			while (path.Count > 1 && !path[path.Count - 1].IsOpen) {
				path.RemoveAt(path.Count - 1);
			}
			return path;
		}

		/// <summary>
		/// Shows the path to a square of the movement zone; lastSquare is not needed, the path always
		/// starts at the unit.
		/// </summary>
		public void MoveToSquareCommand(ISquareScript square, ISquareScript lastSquare)
		{
			_previewPath.Clear();
			if (_activeUnit && square != null && _movementZone.Contains(square.GridPoint)) {
				foreach (ISquareScript pathSquare in GetPath(square)) {
					_previewPath.Add(pathSquare.GridPoint);
				}
			}
			UpdateDisplay();
		}

		/// <summary>
		/// Moves the active unit towards the square as far as its path allows. A person can only move
		/// to a square of the movement zone.
		/// </summary>
		public void CompleteMoveCommand(ISquareScript square)
		{
			if (!_activeUnit || _pendingAction || _activeUnit.MovedThisTurn || square == null
				|| (IsHumanTurn && !_movementZone.Contains(square.GridPoint))) {
				return;
			}

			UnitScript unit = _activeUnit;
			List<ISquareScript> path = GetPath(square);
			BeginStep();
			unit.CompletedMoveActivation();

			if (path.Count > 1) {
				ISquareScript destination = path[path.Count - 1];
				unit.CurrentSquare.ClearOccupation();
				destination.Occupy(unit);
				unit.SetSquare(destination);
			}
			unit.StartCoroutine(MoveAlongPath(unit, path));
		}

		private IEnumerator MoveAlongPath(UnitScript unit, List<ISquareScript> path)
		{
			for (int i = 1; i < path.Count; i++) {
				GridZoneController.UpdateUnitFacing(unit, path[i - 1].GridPoint, path[i].GridPoint);
				Animate.PositionXZ(unit.transform, path[i].WorldPos, MOVE_STEP_DURATION);
				yield return new WaitForSeconds(MOVE_STEP_DURATION);
			}

			unit.CompletedMoveAction(path.Count - 1);
			StepFinished();
		}

		#endregion

		#region Aimed Action

		/// <summary>
		/// Starts aiming the ability, or moves its aim to another square; a person confirms the aim once
		/// it is on a valid target.
		/// </summary>
		public void AimActionCommand(IAbilityComponent ability, ISquareScript target)
		{
			if (!_activeUnit || _pendingAction || ability == null
				|| (_sequenceComponent != null ? ability.ComponentIndex != _sequenceComponent.ComponentIndex : _activeUnit.PerformedActionThisTurn)) {
				return;
			}

			_aimedAbility = ability;
			_aimTarget = ability.AimingType == AimingType.Self ? _activeUnit.CurrentSquare : target;
			if (_aimTarget != null && _aimTarget != _activeUnit.CurrentSquare) {
				_activeUnit.LookAt(_aimTarget.GridPoint);
			}
			UpdateDisplay();
		}

		public void CompleteAimedActionCommand(IAbilityComponent ability, ISquareScript target)
		{
			if (!_activeUnit || _pendingAction || ability == null || target == null
				|| (_sequenceComponent != null ? ability.ComponentIndex != _sequenceComponent.ComponentIndex : _activeUnit.PerformedActionThisTurn)
				|| (IsHumanTurn && !IsValidTarget(ability, target))) {
				return;
			}

			UnitScript unit = _activeUnit;
			BeginStep();
			unit.CompletedActionActivation();
			CombatController.AddAbilityAction(unit, ability, target, GridZoneController.GetDamageZoneGridPoints(unit.GridPoint, target.GridPoint, ability));

			int next = ability.ComponentIndex + 1;
			_sequenceComponent = ability.ParentAbility != null && next < ability.ParentAbility.Length ? ability.ParentAbility.Get(next) : null;
			if (_sequenceComponent == null) {
				unit.CompletedAbilityAction();
			}
			CombatController.RunCombatQueue(StepFinished);
		}

		/// <summary>
		/// In range, in line of sight beyond the next square, and holding what the ability may hit; an empty
		/// square only for abilities that act on squares.
		/// </summary>
		private bool IsValidTarget(IAbilityComponent ability, ISquareScript target)
		{
			GridPoint from = _activeUnit.GridPoint;
			int distance = Distance(from, target.GridPoint);
			if (distance < ability.RangeMin || distance > ability.RangeMax
				|| (distance > 1 && !LineOfSight.HasLineOfSightFromTo(from, target.GridPoint))) {
				return false;
			}

			ICombatObject occupant = target.OccupyingObject;
			if (occupant == null || !occupant.IsValidTarget) {
				return ability.IsAreaOfEffect || ability.TileEffectActions.Count > 0 || ability.SpawnEffectActions.Count > 0;
			}
			if (ReferenceEquals(occupant, _activeUnit)) {
				return ability.CanTarget(ValidTargets.Self);
			}
			return ability.CanTarget(occupant.Allegiance == _activeUnit.Allegiance ? ValidTargets.Allies : ValidTargets.Enemies);
		}

		/// <summary>
		/// Squares apart along the grid lines, the measure of movement and range.
		/// </summary>
		private static int Distance(GridPoint a, GridPoint b)
		{
			return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
		}

		/// <summary>
		/// The action confirmation belongs to the aim and the active unit, so it closes with them.
		/// </summary>
		private void ClearAim()
		{
			_aimedAbility = null;
			_aimTarget = null;
			if (_confirmTarget != null) {
				_confirmTarget = null;
				GameSceneMenuController.CloseMenu(GameSceneMenuID.ActionConfirmation);
			}
		}

		#endregion

		#region Steps

		public void SkipMoveCommand(IUnitScript unit)
		{
			if (IsActiveAndReady(unit) && !_activeUnit.MovedThisTurn) {
				BeginStep();
				_activeUnit.CompletedMoveActivation();
				StepFinished();
			}
		}

		public void SkipActionCommand(IUnitScript unit)
		{
			if (IsActiveAndReady(unit) && (_sequenceComponent != null || !_activeUnit.PerformedActionThisTurn)) {
				BeginStep();
				_activeUnit.CompletedActionActivation();
				_sequenceComponent = null;
				StepFinished();
			}
		}

		public void SetUnitActivationType(UnitActivationType unitActivationType)
		{
			_unitActivationType = unitActivationType;
		}

		/// <summary>
		/// The step the unit would take next: the rest of an ability sequence, else the first of its steps
		/// left in the order of the activation type.
		/// </summary>
		public void SkipCurrentActionStep(IUnitScript unit)
		{
			if (_sequenceComponent == null && _activeUnit && !_activeUnit.MovedThisTurn
				&& (_unitActivationType == UnitActivationType.MoveThenAction || _activeUnit.PerformedActionThisTurn)) {
				SkipMoveCommand(unit);
			} else {
				SkipActionCommand(unit);
			}
		}

		private bool IsActiveAndReady(IUnitScript unit)
		{
			return _activeUnit && ReferenceEquals(unit, _activeUnit) && !_pendingAction;
		}

		/// <summary>
		/// The first step commits the turn to this unit.
		/// </summary>
		private void BeginStep()
		{
			_pendingAction = true;
			_phase.CommitActivation(_activeUnit);
			ClearAim();
			StopDragging();
			_movementZone.Clear();
			_previewPath.Clear();
			UpdateDisplay();
		}

		/// <summary>
		/// Runs after a step has played out. The calls to the phase come last, since they may start the
		/// next turn or end the phase.
		/// </summary>
		private void StepFinished()
		{
			_pendingAction = false;
			if (!_activeUnit || !_activeUnit.IsValidTarget || !_activeUnit.HasActionsLeft && _sequenceComponent == null) {
				_phase.UnitActivationHasEnded();
			} else if (_sequenceComponent != null) {
				AimActionCommand(_sequenceComponent, _mouseOverSquare);
				_phase.UnitIsContinuingAnActionSequence(_sequenceComponent.ComponentIndex);
			} else {
				UpdateMovementZone();
				_phase.UnitCompletedAnAction();
			}
		}

		#endregion

		#region Display

		/// <summary>
		/// Draws on a person's turn only: the aimed ability's area when its target is valid, else the
		/// movement zone with the previewed path.
		/// </summary>
		private void UpdateDisplay()
		{
			if (!IsHumanTurn) {
				return;
			}

			BoardInformationDisplay.ClearAll();
			if (!_activeUnit || _pendingAction) {
				return;
			}
			if (Aiming) {
				if (_aimTarget != null && IsValidTarget(_aimedAbility, _aimTarget)) {
					BoardInformationDisplay.DrawMovementZone(GridZoneController.GetDamageZoneGridPoints(_activeUnit.GridPoint, _aimTarget.GridPoint, _aimedAbility), SpecialColors.Red);
				}
				return;
			}
			BoardInformationDisplay.DrawMovementZone(_movementZone, SpecialColors.MovementZone);
			BoardInformationDisplay.DrawMovementZone(_previewPath, SpecialColors.Blue);
		}

		#endregion

		#region Input

		public void MouseEnteredNewSquare(ISquareScript squareScript, GridPoint mousePoint)
		{
			ISquareScript lastSquare = _mouseOverSquare;
			_mouseOverSquare = squareScript;
			if (!_activeUnit || _pendingAction) {
				return;
			}

			if (Aiming) {
				AimActionCommand(_aimedAbility, squareScript);
			} else {
				MoveToSquareCommand(squareScript, lastSquare);
			}
		}

		/// <summary>
		/// A press on the active unit picks it up to drag it to a square of its zone.
		/// </summary>
		public void MousePrimaryPressed()
		{
			if (_activeUnit && !_pendingAction && !Aiming && _movementZone.Count > 0 && _mouseOverSquare == _activeUnit.CurrentSquare) {
				_draggingActiveUnit = true;
				_activeUnit.PickedUp(true);
			}
		}

		public void MousePrimaryReleased()
		{
			StopDragging();
			ConfirmHoveredSquare();
		}

		/// <summary>
		/// A double click on the active unit skips the step it would take next; a second one skips the
		/// other, which ends the activation.
		/// </summary>
		public void MousePrimaryDoubleClick()
		{
			if (_activeUnit && _mouseOverSquare == _activeUnit.CurrentSquare) {
				SkipCurrentActionStep(_activeUnit);
			}
		}

		public void MouseSecondaryReleased(float holdTime)
		{
			if (holdTime < CANCEL_CLICK_DURATION) {
				Cancel();
			}
		}

		public void EscapePressed()
		{
			Cancel();
		}

		public void GamepadConfirmButtonPressed()
		{
			ConfirmHoveredSquare();
		}

		public void GamepadCancelButtonPressed()
		{
			Cancel();
		}

		/// <summary>
		/// The action wheel's choice: aim an ability from the unit's square, go back from aiming to moving,
		/// or end the activation by skipping the steps left.
		/// </summary>
		public void UnitActionSelected(UnitAction unitAction)
		{
			UnitScript unit = _activeUnit;
			switch (unitAction.ActionType) {
			case UnitActionType.AbilityAction:
				AimActionCommand(((UnitAbilityAction)unitAction).Ability.GetFirst(), unit ? unit.CurrentSquare : null);
				break;
			case UnitActionType.Move:
				if (Aiming && _sequenceComponent == null) {
					ClearAim();
					MoveToSquareCommand(_mouseOverSquare, null);
				}
				break;
			case UnitActionType.EndTurn:
				SkipMoveCommand(unit);
				SkipActionCommand(unit);
				break;
			}
		}

		/// <summary>
		/// A person's valid target opens the action confirmation at its square.
		/// </summary>
		private void ConfirmHoveredSquare()
		{
			ISquareScript target = Aiming ? _aimTarget : _mouseOverSquare;
			if (!IsHumanTurn || !_activeUnit || _pendingAction || target == null
				|| (Aiming ? !IsValidTarget(_aimedAbility, target) : !_movementZone.Contains(target.GridPoint))) {
				return;
			}

			_confirmTarget = target;
			GameSceneMenuController.ShowActionConfirmation(target.WorldPos,
				() => GameController.Instance.CurrentGameStateInput.UnitActionConfirmationPressed(true),
				() => GameController.Instance.CurrentGameStateInput.UnitActionConfirmationPressed(false));
		}

		/// <summary>
		/// Confirm carries out the action on the chosen square; cancel leaves the unit aiming or moving.
		/// </summary>
		public void UnitActionConfirmationPressed(bool confirm)
		{
			ISquareScript target = _confirmTarget;
			_confirmTarget = null;
			if (!confirm || target == null) {
				return;
			}

			if (Aiming) {
				CompleteAimedActionCommand(_aimedAbility, target);
			} else {
				CompleteMoveCommand(target);
			}
		}

		/// <summary>
		/// Drops a dragged unit, else stops aiming (not the rest of an ability sequence), else lets go of
		/// a unit that has not been committed to.
		/// </summary>
		private void Cancel()
		{
			if (!_activeUnit || _pendingAction) {
				return;
			}

			if (_draggingActiveUnit) {
				StopDragging();
			} else if (Aiming && _sequenceComponent == null) {
				ClearAim();
				MoveToSquareCommand(_mouseOverSquare, null);
			} else if (!_phase.CommittedToActivation) {
				ClearAll();
				SelectionController.ClearSelection(false);
			}
		}

		private void StopDragging()
		{
			if (_draggingActiveUnit) {
				_draggingActiveUnit = false;
				_activeUnit.Dropped(true);
			}
		}

		#endregion
	}
}
