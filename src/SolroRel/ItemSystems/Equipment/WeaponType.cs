namespace SolroRel.ItemSystems.Equipment {
	public enum WeaponType {
		Unarmed
	}

	public static class WeaponTypeExtensions {
		/// <summary>
		/// The animator's "Weapon Index" for this weapon type.
		/// </summary>
		public static int AnimationIndex(this WeaponType weaponType) {
			return (int)weaponType;
		}
	}
}
