using UnityEngine;

namespace Unit
{
	/// <summary>
	/// Base for unit assets. Identifier is set in the inspector and read-only in code.
	/// </summary>
	public abstract class UnitData : ScriptableObject, IUnitData
	{
		[SerializeField]
		private string _identifier;


		public string Identifier
		{
			get { return _identifier; }
		}
	}
}
