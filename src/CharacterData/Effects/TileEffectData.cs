using SolroRel.Abilities.TileEffects;
using UnityEngine;

namespace CharacterData.Effects
{
	/// <summary>
	/// Defines the data associated with an GameTileEffect.
	/// </summary>
	[System.Serializable]
	public struct TileEffectData
	{
		/// <summary>
		/// Duration, effect ID and power for an effect placed on a board tile.
		/// </summary>
		[SerializeField]
		private int _duration;

		[SerializeField]
		private TileEffectID _effectID;

		[SerializeField]
		private int _power;


		/// <summary>
		/// Creates a new instance of the <see cref="TileEffectData"/>.
		/// </summary>
		/// <param name="effectID">The type of status effect to apply.</param>
		/// <param name="power">The power for the conditional.</param>
		/// <param name="duration">The duration of the effect.</param>
		public TileEffectData(TileEffectID effectID, int power, int duration)
		{
			_effectID = effectID;
			_power = power;
			_duration = duration;
		}


		/// <summary>
		/// The struct is copied by value, so setting a property changes only the local copy.
		/// </summary>
		public int Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}

		public TileEffectID EffectID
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
