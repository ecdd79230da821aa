/*
 * Editor-created data asset holding eight AudioEvent slots for a character, serialized for editing
 * and exposed read-only. CharacterSoundScript checks each slot it plays before use, so an empty
 * slot stays silent.
 */
namespace SolroRel.SFX
{
	using UnityEngine;
	[CreateAssetMenu(fileName = "New Character Sounds", menuName = "SDT/Audio/Character Sounds")]
	public class CharacterSounds : ScriptableObject
	{
		[Header("Audio Events")]
		[SerializeField]
		AudioEvent _attack;
		[SerializeField]
		AudioEvent _damageLow;
		[SerializeField]
		AudioEvent _damageHigh;
		[SerializeField]
		AudioEvent _death;
		[SerializeField]
		AudioEvent _spawn;
		[SerializeField]
		AudioEvent _scared;
		[SerializeField]
		AudioEvent _bold;
		[SerializeField]
		AudioEvent _dropped;
		// PROPERTIES //
		public AudioEvent Attack { get { return _attack; } }
		public AudioEvent DamageLow { get { return _damageLow; } }
		public AudioEvent DamageHigh { get { return _damageHigh; } }
		public AudioEvent Death { get { return _death; } }
		public AudioEvent Spawn { get { return _spawn; } }
		public AudioEvent Scared { get { return _scared; } }
		/// <summary>
		/// One AudioEvent serves three handlers in CharacterSoundScript.
		/// </summary>
		public AudioEvent Bold { get { return _bold; } }
		public AudioEvent Dropped { get { return _dropped; } }
	}
}
