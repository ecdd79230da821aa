/*
 * Fires the tutorial trigger on every loot drop reported by the static loot-drop event while
 * active. The event carries no data, so nothing is filtered.
 */
using UnityEngine;
using Loot;

namespace SolroRel.Tutorials
{
    public class LootWasDroppedTrigger : GenericTrigger
    {
        public override void Activate()
        {
            _active = true;
            LootDropController.OnLootWasDropped += OnLootWasDropped;
        }

        public override void Deactivate()
        {
            _active = false;
            LootDropController.OnLootWasDropped -= OnLootWasDropped;
        }

        void OnLootWasDropped()
        {
            Trigger();
        }
    }
}
