using System;

namespace SolroRel.Abilities {
	/// <summary>
	/// Flags, so one component can carry several properties.
	/// </summary>
	[Flags]
	public enum SpecialProperties {
		IgnoreArmor = 1,
		IgnoreBlock = 2
	}
}
