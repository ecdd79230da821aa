/*
 * Plays a unit's character sounds by subscribing, in Start, to the events of the UnitScript on
 * this object or a parent, and sending each to AudioController with the matching AudioEvent from a
 * CharacterSounds asset. The component removes itself when either the unit or the asset is
 * missing. On death it plays its sound, then unsubscribes from all eight events and drops the
 * unit. SetPlayOnSpawnSoundFlag only matters if called before Start, which then plays the spawn
 * sound once.
 */
namespace SolroRel.SFX
{
	using Units;
	using UnityEngine;
	public class CharacterSoundScript : MonoBehaviour
	{
		[Header("Character Sounds")]
		[SerializeField]
		CharacterSounds _characterSounds;
		UnitScript _unitScript;
		/// <summary>
		/// Read once, at the end of Start.
		/// </summary>
		bool _playOnSpawnSound;

		void Awake()
		{
			useGUILayout = false;
		}

		void Start()
		{
			// GetComponentInParent also checks this GameObject itself before its parents.
			_unitScript = GetComponentInParent<UnitScript>();
			if (_unitScript == null || _characterSounds == null)
			{
				// Destroy(this) removes only this component, not the unit's GameObject.
				Destroy(this);
				return;
			}
			_unitScript.OnUnitDied += OnUnitDied;
			_unitScript.OnUnitHasAttacked += OnUnitHasAttacked;
			_unitScript.OnUnitReceivedDamageLow += OnUnitReceivedDamageLow;
			_unitScript.OnUnitReceivedDamageHigh += OnUnitReceivedDamageHigh;
			_unitScript.OnUnitCalledRally += OnUnitCalledRally;
			_unitScript.OnUnitWasRallied += OnUnitWasRallied;
			_unitScript.OnUnitWasScattered += OnUnitWasScattered;
			_unitScript.OnUnitWasSpawned += OnUnitWasSpawned;
			if(_playOnSpawnSound)
			{
				OnUnitWasSpawned();
			}
		}

		public void SetPlayOnSpawnSoundFlag(bool playOnSpawnSound)
		{
			_playOnSpawnSound = playOnSpawnSound;
		}

		void OnUnitDied()
		{
			// After the first death clears _unitScript, a repeat call does nothing.
			if(_unitScript == null)
			{
				return;
			}
			if(_characterSounds.Death && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Death);
			}
			_unitScript.OnUnitDied -= OnUnitDied;
			_unitScript.OnUnitHasAttacked -= OnUnitHasAttacked;
			_unitScript.OnUnitReceivedDamageLow -= OnUnitReceivedDamageLow;
			_unitScript.OnUnitReceivedDamageHigh -= OnUnitReceivedDamageHigh;
			_unitScript.OnUnitCalledRally -= OnUnitCalledRally;
			_unitScript.OnUnitWasRallied -= OnUnitWasRallied;
			_unitScript.OnUnitWasScattered -= OnUnitWasScattered;
			_unitScript.OnUnitWasSpawned -= OnUnitWasSpawned;
			_unitScript = null;
		}

		void OnUnitHasAttacked()
		{
			if(_characterSounds.Attack && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Attack);
			}
		}

		void OnUnitReceivedDamageLow()
		{
			if(_characterSounds.DamageLow && AudioController.Instance)
			{
				// Both damage sounds pass an extra 0.26 argument to PlayAudioEvent, unlike the
				// other sounds.
				AudioController.Instance.PlayAudioEvent(_characterSounds.DamageLow, 0.26f);
			}
		}

		void OnUnitReceivedDamageHigh()
		{
			if(_characterSounds.DamageHigh && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.DamageHigh, 0.26f);
			}
		}

		void OnUnitCalledRally()
		{
			// The Bold sound is shared by calling a rally, being rallied and OnSetActive.
			if(_characterSounds.Bold && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Bold);
			}
		}

		void OnUnitWasRallied()
		{
			if(_characterSounds.Bold && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Bold);
			}
		}

		void OnUnitWasScattered()
		{
			if(_characterSounds.Scared && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Scared);
			}
		}

		void OnUnitWasSpawned()
		{
			if(_characterSounds.Spawn && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Spawn);
			}
		}

		// HIDDEN FUNCTIONS //
		void OnSetActive(bool active)
		{
			// Plays only when active is true, a Bold event is assigned and an AudioController
			// exists.
			if(active && _characterSounds.Bold && AudioController.Instance)
			{
				AudioController.Instance.PlayAudioEvent(_characterSounds.Bold);
			}
		}
	}
}
