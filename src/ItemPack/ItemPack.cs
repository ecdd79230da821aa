using UnityEngine;

namespace ItemPack
{
	/// <summary>
	/// A pack of items that loot is drawn from.
	/// </summary>
	public class ItemPack
		: ScriptableObject
	{
	}
}
