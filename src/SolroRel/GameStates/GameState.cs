/*
 * Defines the shared base for every step of the encounter and round cycle. Each concrete state
 * receives the game, dungeon and unit controllers through its constructor, reports a GameStateID,
 * and implements Start and End for entering and leaving the state. Every input callback and unit
 * command is a virtual no-op here. A state therefore overrides only the events it handles, and any
 * other input is ignored while it is active.
 */
using UnityEngine;
using SolroRel;
using SolroRel.GridSystem;
using SolroRel.Units;
using SolroRel.Zones;
using SolroRel.TurnOrderSystem;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.Abilities;
using SolroRel.AI;

namespace SolroRel.GameStates
{
	/// <summary>
	/// Implements both the input interface and the command interface, so one object receives raw
	/// mouse, keyboard and gamepad events as well as higher-level unit commands such as move, aim
	/// and skip.
	/// </summary>
	public abstract class GameState : IGameStateCommands, IGameStateInput
	{
		/// <summary>
		/// These controller references are passed on unchanged: each subclass builds its successor
		/// state with the same three.
		/// </summary>
		protected GameController gameController;
		protected DungeonController dungeonController;
		protected UnitController unitController;
		protected BoardInformationDisplay infoDisplay;

		public abstract GameStateID ID { get; }

		public abstract void Start ();

		public abstract void End ();

		/// <summary>
		/// Lets callers test a state with a plain if (state), which is true for any non-null
		/// instance. The == inside is a reference comparison, since GameState defines no equality
		/// operator.
		/// </summary>
		public static implicit operator bool(GameState instance) {
			return !(instance == null);
		}

		#region Constructors

		public GameState(GameController gameController, DungeonController dungeonController, UnitController unitController)
		{
			this.gameController = gameController;
			this.dungeonController = dungeonController;
			this.unitController = unitController;
		}

		#endregion

		#region IGameStateInput Methods

		/// <summary>
		/// Input defaults are empty bodies. A state that needs a given event overrides just that
		/// method, and unhandled events fall through to these and do nothing.
		/// </summary>
		public virtual void UnitActionConfirmationPressed(bool confirm) {
		}

		public virtual void MouseOverSquareChanged(ISquareScript squareScript, GridPoint mousePoint) {
		}

		public virtual void MouseMoved() {
		}

		public virtual void MousePrimaryPressed() {
		}

		public virtual void MousePrimaryReleased(float holdTime) {
		}

		public virtual void MousePrimaryDouble() {
		}

		public virtual void MouseSecondaryPressed() {
		}

		public virtual void MouseSecondaryReleased(float holdTime) {
		}

		public virtual void MouseSecondaryDouble() {
		}

		public virtual void MouseTertiaryPressed() {
		}

		public virtual void MouseTertiaryReleased(float holdTime) {
		}

		public virtual void MouseTertiaryDouble() {
		}

		public virtual void KeyboardPrimaryCycleNext() {
		}

		public virtual void KeyboardPrimaryCyclePrev() {
		}

		public virtual void KeyboardEscape() {
		}

		public virtual void KeyboardHighlightFloatingUIPressed() {
		}

		public virtual void KeyboardHighlightFloatingUIReleased() {
		}

		public virtual void KeyboardOpenUnitActionWheelPressed() {
		}

		public virtual void KeyboardOpenUnitActionWheelReleased() {
		}

		public virtual void GamepadConfirmButtonPressed() {
		}

		public virtual void GamepadCancelButtonPressed() {
		}

		public virtual void GamepadInfoButtonPressed() {
		}

		public virtual void GamepadCompareButtonPressed() {
		}

		public virtual void GamepadStartButtonPressed() {
		}

		public virtual void GamepadBackButtonPressed() {
		}

		public virtual void GamepadPrimaryCycleNext() {
		}

		public virtual void GamepadPrimaryCyclePrev() {
		}

		public virtual void GamepadSecondaryCycleNext() {
		}

		public virtual void GamepadSecondaryCyclePrev() {
		}

		public virtual void GamepadPrimaryNav(Vector2 axisInput, NavDir navDir) {
		}

		public virtual void GamepadSecondaryNav(Vector2 axisInput, NavDir navDir) {
		}

		public virtual void GamepadTertiaryNav(Vector2 axisInput, NavDir navDir) {
		}

		public virtual void GamepadPrimaryContextMenuPressed() {
		}

		public virtual void GamepadPrimaryContextMenuReleased() {
		}

		public virtual void GamepadSecondaryContextMenuPressed() {
		}

		public virtual void GamepadSecondaryContextMenuReleased() {
		}

		#endregion

		#region IGameStateCommands Methods

		/// <summary>
		/// Command defaults are empty too, so a command sent while a state that does not override
		/// it is active has no effect. Among these states only PrimaryActivationPhase overrides
		/// them.
		/// </summary>
		public virtual void SetUnitAsActive(IUnitScript unit) {
		}

		public virtual void MoveToSquare(IUnitScript unit, ISquareScript square, ISquareScript lastSquare) {
		}

		public virtual void CompleteMove(IUnitScript unit, ISquareScript square) {
		}

		public virtual void AimAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target) {
		}

		public virtual void CompleteAimedAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target) {
		}

		public virtual void SetUnitActivationType(UnitActivationType unitActivationType) {
		}

		public virtual void SkipCurrentActionStep(IUnitScript unit) {
		}

		public virtual void SkipMoveAction(IUnitScript unit) {
		}

		public virtual void SkipAimedAction(IUnitScript unit) {
		}

		#endregion
	}
}
