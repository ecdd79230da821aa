namespace SolroRel.Units.UnitActions {
	/// <summary>
	/// What an action spends of the unit's turn: its move, its action, or both.
	/// </summary>
	public class ActionCost {
		private readonly bool _move;
		private readonly bool _action;

		public ActionCost(bool move, bool action) {
			_move = move;
			_action = action;
		}

		public bool Move {
			get {
				return _move;
			}
		}

		public bool Action {
			get {
				return _action;
			}
		}
	}
}
