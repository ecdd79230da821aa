using System;

namespace DataStorage
{
	/// <summary>
	/// folderLocation picks the storage area to save to.
	/// </summary>
	public interface ISaveable
	{
		/// <summary>
		///   Saves the data
		/// </summary>
		/// <param name="folderLocation">are we saving to (Profiles, Settings or local only)</param>
		void Save(String folderLocation);
	}
}
