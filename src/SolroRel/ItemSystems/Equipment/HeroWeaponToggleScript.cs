using UnityEngine;

namespace SolroRel.ItemSystems.Equipment
{
	/// <summary>
	/// Marks a part of a hero model that is shown only when the hero carries this weapon type.
	/// </summary>
	public class HeroWeaponToggleScript : MonoBehaviour
	{
		[SerializeField] private WeaponType _weaponType = WeaponType.Unarmed;

		public WeaponType WeaponType
		{
			get { return _weaponType; }
		}
	}
}
