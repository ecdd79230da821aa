using SolroRel.Abilities;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;

namespace SolroRel.GameStates
{
	/// <summary>
	/// What units and the AI ask of the current game state during an activation.
	/// </summary>
	public interface IGameStateCommands
	{
		void SetUnitAsActive(IUnitScript unit);
		void MoveToSquare(IUnitScript unit, ISquareScript square, ISquareScript lastSquare);
		void CompleteMove(IUnitScript unit, ISquareScript square);
		void AimAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target);
		void CompleteAimedAction(IUnitScript unit, IAbilityComponent ability, ISquareScript target);
		void SetUnitActivationType(UnitActivationType unitActivationType);
		void SkipCurrentActionStep(IUnitScript unit);
		void SkipMoveAction(IUnitScript unit);
		void SkipAimedAction(IUnitScript unit);
	}
}
