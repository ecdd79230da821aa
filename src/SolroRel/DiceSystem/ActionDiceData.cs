using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SolroRel.DiceSystem {
	/// <summary>
	/// The faces of the action die a combat object rolls in the dice phase.
	/// </summary>
	public class ActionDiceData : IActionDiceData {
		private readonly List<ActionDiceFace> _dieFaces;

		public ActionDiceData(IEnumerable<ActionDiceFace> dieFaces) {
			_dieFaces = new List<ActionDiceFace>(dieFaces);
		}

		public ReadOnlyCollection<ActionDiceFace> DieFaces {
			get { return _dieFaces.AsReadOnly(); }
		}
	}
}
