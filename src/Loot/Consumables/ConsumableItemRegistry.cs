using ReusableScripts.Generic;
using UnityEngine;


namespace Loot.Consumables
{
	/// <summary>
	/// A registry containing all consumable items in the game.
	/// </summary>
	public class ConsumableItemRegistry
		: ItemRegistry
	{
		protected override string _assetsFolderPath
		{
			// A Resources folder holding the consumable item assets.
			get { return "Assets/_SDT Assets/Data Entry Storage/Items/Resources/Consumable Items"; }
		}
	}
}
