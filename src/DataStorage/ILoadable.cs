using System;

namespace DataStorage
{
	/// <summary>
	/// folderLocation picks the storage area to load from.
	/// </summary>
	public interface ILoadable
	{
		/// <summary>
		///   Loads the data
		/// </summary>
		/// <param name="folderLocation">are we loading from (Profiles, Settings or local only)</param>
		void Load(String folderLocation);
	}
}
