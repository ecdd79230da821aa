/*
 * Fades an AudioSource in from silence the first time it starts playing. Awake mutes the source,
 * and FixedUpdate waits until it reports isPlaying. It then starts, once, a coroutine that raises
 * the volume to the configured maximum over the fade time.
 */
using UnityEngine;
using System.Collections;

namespace Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioSourceFadeIn : MonoBehaviour
    {
        private AudioSource _audioSource;
        private bool _playing;

        [SerializeField]
        private float _fadeInTime = 1f;
        [Range(0, 1)]
        [SerializeField]
        private float _maxAudioVolume = 1f;
        

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();

            _audioSource.volume = 0f;
        }

        private IEnumerator FadeAudioSourceIn()
        {
            while (_audioSource.volume < _maxAudioVolume)
            {
                // Each frame adds the share of the maximum that matches the frame time. For
                // example, a maximum of 0.8, a 2 s fade and a 0.02 s frame add 0.008. The last
                // step can overshoot, and the assignment after the loop sets the exact maximum.
                _audioSource.volume += _maxAudioVolume * (Time.deltaTime / _fadeInTime);
                yield return null;
            }

            _audioSource.volume = _maxAudioVolume;
        }

        private void FixedUpdate()
        {
            if (_playing)
                return;

            if (!_audioSource.isPlaying)
                return;

            _playing = true;
            StartCoroutine(FadeAudioSourceIn());
        }
    }
}
