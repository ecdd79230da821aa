namespace SolroRel.SFX
{
	using UnityEngine;
	/// <summary>
	/// A sound that varies: each play picks one of its clips at random.
	/// </summary>
	[CreateAssetMenu(fileName = "New Audio Event", menuName = "SDT/Audio/Audio Event")]
	public class AudioEvent : ScriptableObject
	{
		[SerializeField]
		AudioClip[] _clips = new AudioClip[0];
		[SerializeField]
		[Range(0f, 1f)]
		float _volume = 1f;
		// PROPERTIES //
		public AudioClip[] Clips { get { return _clips; } }
		public float Volume { get { return _volume; } }
	}
}
