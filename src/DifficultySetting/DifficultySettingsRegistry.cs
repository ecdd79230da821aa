/*
 * Lazily loads every Difficulty asset from the Resources folder named by the constant on the first
 * read of Difficulties, then serves read-only views of that cached list; later reads do not
 * reload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ReusableScripts.Generic;
using UnityEngine;

namespace DifficultySetting
{
	public class DifficultySettingsRegistry
		: Singleton<DifficultySettingsRegistry>
	{
		private const string _resourcesFolderLocation = "Difficulties";

		private List<Difficulty> _difficulties = null;


		/// <summary>
		/// A collection of difficulty settings.
		/// </summary>
		public ReadOnlyCollection<Difficulty> Difficulties
		{
			get
			{
				if (_difficulties == null)
				{
					_difficulties = new List<Difficulty>();
					_difficulties.AddRange(Resources.LoadAll<Difficulty>(_resourcesFolderLocation));
				}

				return _difficulties.AsReadOnly();
			}
		}
	}
}
