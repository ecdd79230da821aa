/*
 * Holds one portrait sprite per expression, plus a separate shadow sprite.
 */
using UnityEngine;

namespace CharacterData {
	public interface ICharacterPortraits {
		Sprite Angry { get; }
		Sprite Happy { get; }
		Sprite Neutral { get; }
		Sprite Sad { get; }
		Sprite Shadow { get; }
		Sprite Surprise { get; }
	}
}
