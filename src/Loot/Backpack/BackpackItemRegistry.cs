using ReusableScripts.Generic;
using UnityEngine;

namespace Loot.Backpack
{
	/// <summary>
	/// A registry containing all backpack items in the game.
	/// </summary>
	public class BackpackItemRegistry
		: ItemRegistry
	{
		protected override string _assetsFolderPath
		{
			// A Resources folder holding the backpack item assets.
			get { return "Assets/_SDT Assets/Data Entry Storage/Items/Resources/Backpack Items"; }
		}
	}
}
