namespace SolroRel.GameStates
{
	/// <summary>
	/// The states of an encounter, in the order they are entered.
	/// </summary>
	public enum GameStateID
	{
		EncounterStart,
		HeroFormationSetup,
		RoundReset,
		RoundStart,
		SetupPhase,
		PrimaryActionPhase,
		SecondaryActionPhase,
		RoundEnd,
		EncounterEnd
	}
}
