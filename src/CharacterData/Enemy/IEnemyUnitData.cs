/*
 * Full read-only stat sheet for an enemy, extending the unit data contract: abilities, die faces,
 * combat numbers, AI settings, card art, portraits and a prefab. Faction, Level and Rank also
 * appear on the enemy summary contract.
 */
using System.Collections.ObjectModel;
using CharacterData.Ability;
using SolroRel;
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Enemy {
	public interface IEnemyUnitData: Unit.IUnitData {
		ReadOnlyCollection<IAbilityData> Abilities { get; }
		int Armor { get; }
		IArtificialIntelligenceData ArtificialIntelligence { get; }
		Sprite CharacterCardBackgroundImage { get; }
		Sprite CharacterCardImage { get; }
		ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
		Faction Faction { get; }
		int Health { get; }
		int Level { get; }
		int Movement { get; }
		ICharacterPortraits Portraits { get; }
		GameObject Prefab { get; }
		UnitRank Rank { get; }
	}
}
