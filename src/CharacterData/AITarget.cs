namespace CharacterData {
	/// <summary>
	/// How an agent picks among the candidate targets of a goal; a unit's list of these is in
	/// priority order.
	/// </summary>
	public enum AITarget {
		Nearest,
		LowestHealth,
		HighestAggro
	}
}
