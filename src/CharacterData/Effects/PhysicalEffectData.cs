using SolroRel.Abilities.PhysicalEffects;
using UnityEngine;

namespace CharacterData.Effects
{
	/// <summary>
	/// Pairs a physical effect ID with its power, as a serializable value type.
	/// </summary>
	[System.Serializable]
	public struct PhysicalEffectData
	{
		[SerializeField]
		private PhysicalEffectID _effectID;

		[SerializeField]
		private int _power;


		/// <summary>
		/// Creates a new instance of the <see cref="PhysicalEffectData"/>.
		/// </summary>
		/// <param name="effectID">The physical effect ID.</param>
		/// <param name="power">The power of the physical effect.</param>
		public PhysicalEffectData(PhysicalEffectID effectID, int power)
		{
			_effectID = effectID;
			_power = power;
		}


		/// <summary>
		/// Setters on a struct change only the copy they are called on.
		/// </summary>
		public PhysicalEffectID EffectID
		{
			get { return _effectID; }
			set { _effectID = value; }
		}

		public int Power
		{
			get { return _power; }
			set { _power = value; }
		}
	}
}
