/*
 * Read-only data for a spawner unit, extending the unit data contract: health, armor, starting
 * power and two power rates, card art, portraits, a prefab, an enemy table and darkness meter
 * actions. DieFaces is a List rather than a read-only collection, so holders can change it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolroRel;
using UnityEngine;

namespace CharacterData.Spawner {
	public interface ISpawnerUnitData : Unit.IUnitData {
		int Armor { get; }
		int SkullPowerRate { get; }
		int PowerRate { get; }
		Sprite CardImage { get; }
		Sprite CardImageBackground { get; }
		ReadOnlyCollection<DarknessMeterAction> DarknessMeterActionsList { get; }
		List<ActionDiceFace> DieFaces { get; }
		IEnemyTable EnemyTable { get; }
		int Health { get; }
		bool IsPreSpawner { get; }
		ICharacterPortraits Portraits { get; }
		GameObject Prefab { get; }
		int StartingPower { get; }
	}
}
