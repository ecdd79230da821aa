/*
 * Extends the unit summary contract with a default name and an editor name.
 */
using UnityEngine;

namespace CharacterData.Hero {
	public interface IHeroSummaryData : Unit.ISummaryData {
		string DefaultName { get; }
		string EditorName { get; }
	}
}
