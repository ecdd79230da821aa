/*
 * Editor-created asset holding the damage, death and power-gain AudioEvents; SpawnerSoundScript
 * skips any slot left empty.
 */
namespace SolroRel.SFX
{
	using UnityEngine;
	[CreateAssetMenu(fileName = "New Spawner Sounds", menuName = "SDT/Audio/Spawner Sounds")]
	public class SpawnerSounds : ScriptableObject
	{
		[Header("Audio Events")]
		[SerializeField]
		AudioEvent _damage;
		[SerializeField]
		AudioEvent _death;
		[SerializeField]
		AudioEvent _gainPower;
		// PROPERTIES //
		public AudioEvent Damage { get { return _damage; } }
		public AudioEvent Death { get { return _death; } }
		public AudioEvent GainPower { get { return _gainPower; } }
	}
}
