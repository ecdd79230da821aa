using System.Linq;
using UnityEngine;
using SolroRel.Adventures;
using SolroRel.Tutorials;
using SolroRel.Units;

namespace SolroRel.GameStates
{
	/// <summary>
	/// Final state of an encounter: one side is defeated. The heroes have won if any of them is still
	/// standing, and the adventure continues to the next tile, unless a tutorial skips this phase to
	/// move on itself; a defeated party stays on the tile.
	/// </summary>
	public class EncounterEnd : GameState
	{
		public EncounterEnd(GameController gameController, DungeonController dungeonController, UnitController unitController)
		: base (gameController, dungeonController, unitController) {
		}

		public override GameStateID ID {
			get {
				return GameStateID.EncounterEnd;
			}
		}

		public override void Start ()
		{
			bool heroesWon = unitController.GetAllegianceUnits (Allegiance.Heroes).Any (unit => unit.IsValidTarget);

			Debug.Log (heroesWon ? "<color=yellow>The encounter has ended: the Heroes won!</color>" : "<color=yellow>The encounter has ended: the party has been defeated!</color>");

			if (heroesWon && !(TutorialController.Instance && TutorialController.Instance.SkipEncounterEndPhase))
				AdventureManager.Instance.ContinueToNextEncounter ();
		}

		public override void End ()
		{
		}
	}
}
