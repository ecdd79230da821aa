using ReusableScripts.Generic;
using UnityEngine;

namespace Loot.Armor
{
	/// <summary>
	/// A registry containing all armor items used in the game.
	/// </summary>
	public class ArmorItemRegistry
		: ItemRegistry
	{
		protected override string _assetsFolderPath
		{
			// Path relative to the project; the folder sits under a Resources directory.
			get { return "Assets/_SDT Assets/Data Entry Storage/Items/Resources/Armor Items"; }
		}
	}
}
