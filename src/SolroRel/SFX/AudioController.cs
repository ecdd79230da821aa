/*
 * Sound effects are looked up by ID among the serialized clips, while audio events give their own
 * clips and volume. Both reach Play, which starts a coroutine that waits out any delay and then
 * creates a temporary game object with an AudioSource at the given position. The volume is scaled
 * by the player's sound effects setting, and the object is destroyed after the clip's length.
 */
namespace SolroRel.SFX
{
	using System.Collections;
	using PlayerSettingsData;
	using UnityEngine;
	/// <summary>
	/// Plays the game's sound effects and audio events. The last controller to wake is the one the
	/// static calls use; while none exists they play nothing.
	/// </summary>
	public class AudioController : MonoBehaviour
	{
		[Header("Sound Effects")]
		[SerializeField]
		AudioClip _heroUnitSelected;
		[SerializeField]
		AudioClip _consulUnitSelected;
		[SerializeField]
		AudioClip _unitDropped;
		[SerializeField]
		AudioClip _confirmAction;
		[SerializeField]
		AudioClip _cancelAction;
		[SerializeField]
		AudioClip _drinkPotion;

		static AudioController _instance = null;
		// PROPERTIES //
		public static AudioController Instance { get { return _instance; } }

		void Awake()
		{
			_instance = this;
			useGUILayout = false;
		}

		void OnDestroy()
		{
			// Only the registered controller clears the static reference, so destroying an older
			// or duplicate controller leaves the newer one in use.
			if (_instance == this)
			{
				_instance = null;
			}
		}

		/// <summary>
		/// Plays at the controller's own position, for sounds with no place on the board.
		/// </summary>
		public static void PlaySoundEffect(SoundEffectID soundEffectID)
		{
			if (_instance)
			{
				PlaySoundEffect(soundEffectID, _instance.transform.position);
			}
		}

		public static void PlaySoundEffect(SoundEffectID soundEffectID, Vector3 position, float delay = 0f)
		{
			if (_instance)
			{
				// An ID with no case in GetClip, or a clip left unassigned, gives null, and Play
				// then does nothing.
				_instance.Play(_instance.GetClip(soundEffectID), position, 1f, delay);
			}
		}

		public static void PlaySoundEffect(AudioClip clip, Vector3 position)
		{
			if (_instance)
			{
				_instance.Play(clip, position, 1f, 0f);
			}
		}

		/// <summary>
		/// Plays one of the event's clips, picked at random, after the delay.
		/// </summary>
		public void PlayAudioEvent(AudioEvent audioEvent, float delay = 0f)
		{
			if (audioEvent == null || audioEvent.Clips.Length == 0)
			{
				return;
			}
			// The integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1
			// or 2.
			Play(audioEvent.Clips[Random.Range(0, audioEvent.Clips.Length)], transform.position, audioEvent.Volume, delay);
		}

		public void PickedUpUnit(Allegiance allegiance)
		{
			PlaySoundEffect(allegiance == Allegiance.Heroes ? SoundEffectID.HeroUnitSelected : SoundEffectID.ConsulUnitSelected);
		}

		AudioClip GetClip(SoundEffectID soundEffectID)
		{
			switch (soundEffectID)
			{
				case SoundEffectID.HeroUnitSelected:
					return _heroUnitSelected;
				case SoundEffectID.ConsulUnitSelected:
					return _consulUnitSelected;
				case SoundEffectID.UnitDropped:
					return _unitDropped;
				case SoundEffectID.ConfirmAction:
					return _confirmAction;
				case SoundEffectID.CancelAction:
					return _cancelAction;
				case SoundEffectID.DrinkPotion:
					return _drinkPotion;
				default:
					return null;
			}
		}

		void Play(AudioClip clip, Vector3 position, float volume, float delay)
		{
			if (clip != null)
			{
				// The coroutine runs on this controller, so destroying it before the delay ends
				// drops the sound.
				StartCoroutine(PlayClip(clip, position, volume, delay));
			}
		}

		IEnumerator PlayClip(AudioClip clip, Vector3 position, float volume, float delay)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}
			GameObject oneShot = new GameObject("One Shot Audio");
			oneShot.transform.position = position;
			AudioSource audioSource = oneShot.AddComponent<AudioSource>();
			audioSource.clip = clip;
			// The setting is read after the delay. For example, event volume 0.5 with a setting of
			// 0.8 plays at 0.4.
			audioSource.volume = volume * PlayerSettings.SoundEffectsVolume;
			audioSource.Play();
			Destroy(oneShot, clip.length);
		}
	}
}
