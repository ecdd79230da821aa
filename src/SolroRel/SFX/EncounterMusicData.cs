/*
 * Editor-created asset holding one encounter's music: a formation-phase loop, a dice-phase loop
 * and sting, and a set of main-phase loops.
 */
namespace SolroRel.SFX
{
	using UnityEngine;
	[CreateAssetMenu(fileName = "New Encounter Music Data", menuName = "SDT/Audio/Encounter Music Data")]
	public class EncounterMusicData : ScriptableObject
	{
		[SerializeField]
		[Header("Audio Clips")]
		AudioClip _formationPhaseLoop;
		[SerializeField]
		AudioClip _dicePhaseLoop;
		[SerializeField]
		AudioClip _dicePhaseSting;
		/// <summary>
		/// Starts as an empty array rather than null until clips are assigned.
		/// </summary>
		[SerializeField]
		AudioClip[] _mainPhaseMusicLoops = new AudioClip[0];
		// PROPERTIES //
		public AudioClip FormationPhaseLoop { get { return _formationPhaseLoop; } }
		public AudioClip DicePhaseLoop { get { return _dicePhaseLoop; } }
		public AudioClip DicePhaseSting { get { return _dicePhaseSting; } }
		public AudioClip[] MainPhaseMusicLoops { get { return _mainPhaseMusicLoops; } }
	}
}
