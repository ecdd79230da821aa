using System.Collections.ObjectModel;

namespace SolroRel.DiceSystem {
	/// <summary>
	/// The action dice a combat object brings to the dice phase.
	/// </summary>
	public interface IActionDiceData {
		ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
	}
}
