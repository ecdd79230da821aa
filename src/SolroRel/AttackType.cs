namespace SolroRel
{
	/// <summary>
	///   This is the attack type of the skill... 
	/// </summary>
	/// <rationale>
	///   You can find out if the attack is melee damage, ranged damage, or magic damage.
	///   Generic means this is damage that doesn't require an attack type, and will be applied directly.
	///   There is no such thing as a generic healing, so this is always the type of damage we are doing.
	/// </rationale>
	public enum AttackType
	{
		/// <summary>
		/// Melee = 0 is the default attack type.
		/// </summary>
		Melee = 0,
		Ranged,
		Magic,
		/// <summary>
		/// Generic damage is applied directly, without an attack type.
		/// </summary>
		Generic
	}
}
