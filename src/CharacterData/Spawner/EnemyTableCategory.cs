/*
 * Bit-flag table categories; OneCategory | SecondCategory combines to 3.
 */
using System;
namespace CharacterData.Spawner {
	[Flags]
	public enum EnemyTableCategory {
		OneCategory = 1,
		SecondCategory = 2,
	};
}
