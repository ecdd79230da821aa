// Stand-in for Unity's UnityEngine (engine host): plays clips; counts as playing for the clip's length in game time.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool _playing;
		private double _endTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return _playing && Time.now < _endTime; }
		}

		public void Play()
		{
			if (clip == null)
				return;
			_playing = true;
			_endTime = Time.now + clip.length;
		}
	}
}
