using SolroRel.ItemSystems.Equipment;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// Sits on a unit's model: the weapon it holds and the point its spells are cast from.
    /// </summary>
    public class UnitGraphics : MonoBehaviour
    {
        [SerializeField] private WeaponType _weaponType = WeaponType.Unarmed;

        public Transform spellcastTransform;

        public WeaponType WeaponType
        {
            get { return _weaponType; }
        }
    }
}
