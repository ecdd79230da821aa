/*
 * Declares a static LootWasDropped event for subscribers.
 */
using SolroRel;

namespace Loot
{
	public static class LootDropController
	{
		public static event LootWasDropped OnLootWasDropped;
	}
}
