/*
 * Parameterless void callback type; the dropped loot is not passed.
 */
namespace SolroRel
{
	public delegate void LootWasDropped();
}
