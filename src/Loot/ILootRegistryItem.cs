namespace Loot {
	/// <summary>
	/// Item that needs to be sent to the registry for a quick reference
	/// </summary>
	public interface ILootRegistryItem {
		/// <summary>
		/// Settable so the registry can assign the id it looks the item up by.
		/// </summary>
		string UniqueIdentifier { get; set; }
	}
}
