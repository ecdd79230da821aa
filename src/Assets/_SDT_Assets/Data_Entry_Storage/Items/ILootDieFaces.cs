using System.Collections.ObjectModel;
using SolroRel;

namespace Assets._SDT_Assets.Data_Entry_Storage.Items {
	/// <summary>
	/// Item has a set of dice face that it can modify
	/// </summary>
	public interface ILootDieFaces {
		/// <summary>
		/// Read-only so callers cannot change the item's faces through this view.
		/// </summary>
		ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
	}
}
