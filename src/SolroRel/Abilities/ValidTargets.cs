using System;

namespace SolroRel.Abilities {
	/// <summary>
	/// Flags, so a component can target several kinds at once, e.g. Self|Allies = 3.
	/// </summary>
	[Flags]
	public enum ValidTargets {
		Self = 1,
		Allies = 2,
		Enemies = 4
	}
}
