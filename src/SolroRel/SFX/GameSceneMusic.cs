/*
 * Editor-created asset with scene-level music clips: battle intro, round start, an encounter-end
 * loop, and separate win and lose stings, each exposed read-only.
 */
namespace SolroRel.SFX
{
	using UnityEngine;
	[CreateAssetMenu(fileName = "Game Scene Music", menuName = "SDT/Audio/Game Scene Music")]
	public class GameSceneMusic : ScriptableObject
	{
		[Header("Game Scene Music")]
		[SerializeField]
		AudioClip _introToBattle;
		[SerializeField]
		AudioClip _roundStart;
		/// <summary>
		/// Only adds spacing in the Inspector.
		/// </summary>
		[Space(6)]
		[SerializeField]
		AudioClip _encounterEndLoop;
		[SerializeField]
		AudioClip _playerWinSting;
		[SerializeField]
		AudioClip _playerLoseSting;
		// PROPERTIES //
		public AudioClip IntroToBattle { get { return _introToBattle; } }
		public AudioClip RoundStart { get { return _roundStart; } }
		public AudioClip EncounterEndLoop { get { return _encounterEndLoop; } }
		public AudioClip PlayerWinSting { get { return _playerWinSting; } }
		public AudioClip PlayerLoseSting { get { return _playerLoseSting; } }
	}
}
