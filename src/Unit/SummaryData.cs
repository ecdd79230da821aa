using CharacterData;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// Base of the unit summary assets that the unit registries load.
	/// </summary>
	public abstract class SummaryData : ScriptableObject, IEditorUnit, ISummaryData
	{
		[SerializeField]
		private string _identifier;

		[SerializeField]
		private string _name;


		public string Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
