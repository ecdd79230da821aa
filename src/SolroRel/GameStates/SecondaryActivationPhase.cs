/*
 * Runs after the primary activations: it updates tile effects once, then hands straight to
 * RoundEnd. It handles no input.
 */
using UnityEngine;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using SolroRel.Abilities.TileEffects;

namespace SolroRel.GameStates
{
	public class SecondaryActivationPhase : GameState
	{
		public SecondaryActivationPhase(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get { 
				return GameStateID.SecondaryActionPhase;
			}
		}

		public override void Start () {
			TileEffectsController.UpdateTileEffects ();

			gameController.TransitionToNewGameState (new RoundEnd (gameController, dungeonController, unitController));
		}
		
		public override void End () {
		}
	}
}
