/*
 * Asset holding a weapon's type, exposed read-only through Type.
 */
using UnityEngine;

namespace SolroRel.ItemSystems.Equipment
{
	public class WeaponItemData : ScriptableObject
	{
		[SerializeField]
		private WeaponType _type;


		public WeaponType Type
		{
			get { return _type; }
		}
	}
}
