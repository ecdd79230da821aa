/*
 * Holds one sprite per facial expression for a character, set in the Unity inspector and read
 * through ICharacterPortraits. The enemy, hero and spawner data classes each embed one.
 */
using System;
using UnityEngine;

namespace CharacterData
{
	/// <summary>
	/// Because the class is Serializable, Unity stores it inline inside the asset that owns it
	/// rather than as a separate asset.
	/// </summary>
	[Serializable]
	public class CharacterPortraits : ICharacterPortraits
	{
		[SerializeField]
		private Sprite _angry;

		[SerializeField]
		private Sprite _happy;

		[SerializeField]
		private Sprite _neutral;

		[SerializeField]
		private Sprite _sad;

		[SerializeField]
		private Sprite _shadow;

		[SerializeField]
		private Sprite _surprise;


		public Sprite Angry { get { return _angry; } }
		public Sprite Happy { get { return _happy; } }
		public Sprite Neutral { get { return _neutral; } }
		public Sprite Sad { get { return _sad; } }
		public Sprite Shadow { get { return _shadow; } }
		public Sprite Surprise { get { return _surprise; } }
	}
}
