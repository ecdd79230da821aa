using System.Collections.Generic;
using System.Linq;
using Loot;
using UnityEngine;

namespace ReusableScripts.Generic
{
	/// <summary>
	/// Loads the loot items of one Resources folder and hands them out by unique identifier.
	/// </summary>
	public abstract class ItemRegistry
	{
		private Dictionary<string, LootItemData> _items = null;


		/// <summary>
		/// An assets path whose part after the "Resources" folder is the folder that is loaded.
		/// </summary>
		protected abstract string _assetsFolderPath
		{
			get;
		}


		/// <summary>
		/// Throws KeyNotFoundException for an identifier that no item in the folder has.
		/// </summary>
		public LootItemData GetItem(string uniqueIdentifier)
		{
			if (_items == null)
			{
				string resourcesPath = string.Join("/", _assetsFolderPath.Split('/').SkipWhile(s => s != "Resources").Skip(1));
				_items = new Dictionary<string, LootItemData>();

				foreach (LootItemData item in Resources.LoadAll<LootItemData>(resourcesPath))
				{
					// An item without an identifier is registered under its asset name.
					if (string.IsNullOrEmpty(item.UniqueIdentifier))
					{
						item.UniqueIdentifier = item.name;
					}

					_items.Add(item.UniqueIdentifier, item);
				}
			}

			return _items[uniqueIdentifier];
		}
	}
}
