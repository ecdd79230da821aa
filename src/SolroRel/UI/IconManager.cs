/*
 * Maps icon ids, action die faces and attack types to sprites through three lists filled in the
 * inspector, and answers static lookups from the last IconManager to awake. Each lookup scans its
 * list for the first matching key. With no instance, or no entry for the key, it returns null
 * instead of raising an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.UI
{
    /// <summary>
    /// Looks up the sprites for icon ids, action die faces and attack types. Without an IconManager
    /// in the scene, or for an entry not set, the sprite is null.
    /// </summary>
    public class IconManager : MonoBehaviour
    {
        [Serializable]
        public class Icon
        {
            public IconID id;
            public Sprite sprite;
        }

        [Serializable]
        public class DiceFaceIcon
        {
            public ActionDiceFace face;
            public Sprite sprite;
        }

        [Serializable]
        public class AttackTypeIcon
        {
            public AttackType attackType;
            public Sprite sprite;
        }

        [SerializeField]
        private List<Icon> _icons = new List<Icon>();
        [SerializeField]
        private List<DiceFaceIcon> _diceFaceIcons = new List<DiceFaceIcon>();
        [SerializeField]
        private List<AttackTypeIcon> _attackTypeIcons = new List<AttackTypeIcon>();

        private static IconManager _instance = null;

        private void Awake()
        {
            // The static getters read only this reference, so the last IconManager to awake serves
            // every lookup.
            _instance = this;
            useGUILayout = false;
        }

        public static Sprite GetIcon(IconID id)
        {
            // Find walks the list in order, so when a key appears twice the earlier entry's sprite
            // is returned.
            Icon icon = _instance ? _instance._icons.Find(x => x.id == id) : null;
            return icon != null ? icon.sprite : null;
        }

        public static Sprite GetSprite(ActionDiceFace face)
        {
            DiceFaceIcon icon = _instance ? _instance._diceFaceIcons.Find(x => x.face == face) : null;
            return icon != null ? icon.sprite : null;
        }

        public static Sprite GetIconForAttackType(AttackType attackType)
        {
            AttackTypeIcon icon = _instance ? _instance._attackTypeIcons.Find(x => x.attackType == attackType) : null;
            return icon != null ? icon.sprite : null;
        }

        private void OnDestroy()
        {
            // Once this runs, every lookup returns null until another IconManager awakes.
            _instance = null;
        }
    }
}
