using System.Linq;
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.GameStates
{
	/// <summary>
	/// Final state of an encounter: one side is defeated. The heroes have won if any of them is still
	/// standing.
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

			Debug.Log (string.Format ("<color=yellow>The encounter has ended: the {0} won!</color>", heroesWon ? "Heroes" : "Consul"));
		}

		public override void End ()
		{
		}
	}
}
