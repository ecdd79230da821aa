namespace SolroRel.Units {
	/// <summary>
	/// An enemy's title is its rank's enum name, so renaming a member changes that text.
	/// </summary>
	public enum UnitRank {
		Hero,
		Insignificant,
		Minion,
		Elite,
		Miniboss,
		Boss
	}
}
