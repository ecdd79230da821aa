namespace SolroRel
{
	/// <summary>
	///   This is the shape an <see cref="Abilities.IAbility" /> will have as it's area of effect. If <see cref="Abilities.IAbilityComponent.AimingType" /> is
	///   not set
	///   to <see cref="AimingType.Directional" />, the shape should not be realized. Only the speciific cells in the column or
	///   row will realize the area effect.
	/// </summary>
	public enum AreaEffectType
	{
		/// <summary>
		/// Single = 0 has no area.
		/// </summary>
		Single = 0,
		/// <summary>
		/// Shape families each come in three sizes; Lance uses 2, 3 and 5.
		/// </summary>
		Burst1,
		Burst2,
		Burst3,
		Cross1,
		Cross2,
		Cross3,
		Lance2,
		Lance3,
		Lance5,
		Sweep1,
		Sweep2,
		Sweep3,
		Wave1,
		Wave2,
		Wave3,
		/// <summary>
		/// Only Custom reads OrthogonalAreaEffect and DiagonalAreaEffect.
		/// </summary>
		Custom // This is custom and will require setting the aoe patterns
	}
}
