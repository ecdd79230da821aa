using SolroRel.Abilities.StatusEffects;
using UnityEngine;

namespace CharacterData.Effects
{
	/// <summary>
	/// A class rather than a struct, so instances are shared by reference; use the copy constructor
	/// to duplicate one.
	/// </summary>
	[System.Serializable]
	public class StatusEffectData
	{
		[SerializeField]
		private StatusEffectID _effectId;

		[SerializeField]
		private StatusEffectID _subcatagory;

		/// <summary>
		/// Defaults of 1 apply to new instances made with the parameterless constructor and to
		/// fresh editor entries.
		/// </summary>
		[SerializeField]
		private int _duration = 1;

		[SerializeField]
		private int _power = 1;


		/// <summary>
		/// Creates a new instance of the <see cref="StatusEffectData"/>.
		/// </summary>
		/// <param name="effectId">The status effect to attach.</param>
		/// <param name="power">The power of the status effect.</param>
		/// <param name="duration">The number of turns the status effect lasts.</param>
		/// <param name="subcatagory">Secondary status effect flags.</param>
		public StatusEffectData(StatusEffectID effectId, int power, int duration, StatusEffectID subcatagory)
		{
			_effectId = effectId;
			_power = power;
			_duration = duration;
			_subcatagory = subcatagory;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="StatusEffectData"/>.
		/// </summary>
		/// <param name="statusEffectData">The status effect to be duplicated.</param>
		public StatusEffectData(StatusEffectData statusEffectData)
		{
			_effectId = statusEffectData._effectId;
			_power = statusEffectData._power;
			_duration = statusEffectData._duration;
			_subcatagory = statusEffectData._subcatagory;
		}

		/// <summary>
		/// Parameterless constructor, needed for serialization and editor creation.
		/// </summary>
		public StatusEffectData() { }


		public int Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}

		public StatusEffectID EffectId
		{
			get { return _effectId; }
			set { _effectId = value; }
		}

		public int Power
		{
			get { return _power; }
			set { _power = value; }
		}

		public StatusEffectID Subcatagory
		{
			get { return _subcatagory; }
			set { _subcatagory = value; }
		}
	}
}
