// Stand-in for Unity's UnityEngine (engine host): plays clips; counts as playing for the clip's length in game time.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool _playing;
		private double _endTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return _playing && (loop || Time.now < _endTime); }
		}

		public void Play()
		{
			if (clip == null)
				return;
			_playing = true;
			_endTime = Time.now + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null)
				return;
			_endTime = isPlaying ? System.Math.Max(_endTime, Time.now + clip.length) : Time.now + clip.length;
			_playing = true;
		}

		public void Stop()
		{
			_playing = false;
		}
	}
}
