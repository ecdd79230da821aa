/*
 * Names the sound effects that the game can request by ID.
 */
namespace SolroRel.SFX
{
	public enum SoundEffectID
	{
		HeroUnitSelected,
		ConsulUnitSelected,
		UnitDropped,
		ConfirmAction,
		CancelAction,
		DrinkPotion
	}
}
