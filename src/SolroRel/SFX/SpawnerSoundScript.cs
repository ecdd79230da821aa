/*
 * Plays a spawn point's sounds: in Start it finds the SpawnPoint on this object or a parent,
 * removes itself if that or the SpawnerSounds asset is missing, and subscribes three handlers. The
 * death handler plays its sound, then unsubscribes all three and drops the reference, so later
 * events reach nothing here.
 */
namespace SolroRel.SFX
{
	using UnityEngine;
	using SolroRel.Units;
	public class SpawnerSoundScript : MonoBehaviour
	{
		[Header("Spawner Sounds")]
		[SerializeField]
		SpawnerSounds _spawnerSounds;
		SpawnPoint _spawnPoint;

		void Awake()
		{
			useGUILayout = false;
		}

		void Start()
		{
			_spawnPoint = GetComponentInParent<SpawnPoint>();
			if (_spawnPoint == null || _spawnerSounds == null)
			{
				Destroy(this);
				return;
			}
			_spawnPoint.OnUnitDied += OnUnitDied;
			_spawnPoint.OnSpawnerReceivedDamage += OnSpawnerReceivedDamage;
			_spawnPoint.OnSpawnerGainedPower += OnSpawnerGainedPower;
		}

		void OnUnitDied()
		{
			// After the first death clears _spawnPoint, a repeat call does nothing.
			if(_spawnPoint == null)
			{
				return;
			}
			if(_spawnerSounds.Death && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_spawnerSounds.Death);
			}
			_spawnPoint.OnUnitDied -= OnUnitDied;
			_spawnPoint.OnSpawnerReceivedDamage -= OnSpawnerReceivedDamage;
			_spawnPoint.OnSpawnerGainedPower -= OnSpawnerGainedPower;
			_spawnPoint = null;
		}

		void OnSpawnerReceivedDamage()
		{
			if(_spawnerSounds.Damage && AudioController.Instance)
			{
				// Damage passes 0.26 and power gain 0.35 as the extra PlayAudioEvent argument.
				AudioController.Instance.PlayAudioEvent(_spawnerSounds.Damage, 0.26f);
			}
		}

		void OnSpawnerGainedPower()
		{
			if(_spawnerSounds.GainPower && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_spawnerSounds.GainPower, 0.35f);
			}
		}
	}
}
