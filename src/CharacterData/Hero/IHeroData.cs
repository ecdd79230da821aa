/*
 * Read-only hero definition extending the unit data contract: story actor data, armor and weapon
 * classes, AI data, selection and card art, a prefab, portraits and per-crystal stat paths.
 * UsableCrystalColors is a flags value, so several colors can be set at once.
 */
using System.Collections.ObjectModel;
using SolroRel;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Story;
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Hero {
	public interface IHeroData : Unit.IUnitData {
		ActorData ActorData { get; }
		ArmorClass ArmorClass { get; }
		IArtificialIntelligenceData ArtificialIntelligenceData { get; }
		Sprite CharacterHeroSelectionImage { get; }
		Sprite CharacterCardImage { get; }
		GameObject CharacterPrefab { get; }
		ReadOnlyCollection<ICrystalPathData> CrystalPathStats { get; }
		ICharacterPortraits Portraits { get; }
		CrystalColor UsableCrystalColors { get; }
		WeaponType WeaponType { get; }
	}
}
