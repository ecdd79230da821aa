/*
 * Level locations numbered 1 to 12; multiword members carry a DisplayText attribute with their
 * spaced name, while Town, Mines and Caves have none. No member is 0, so default(LevelLocation)
 * matches no name.
 */
using ReusableScripts.CustomAttributes;

namespace LevelData
{
	public enum LevelLocation
	{
		Town = 1,
		Mines = 2,
		[DisplayText("Baron's Manor")]
		BaronsManor = 3,
		Caves = 4,
		[DisplayText("Dragonbk Peak")]
		DragonbkPeak = 5,
		[DisplayText("East Bank")]
		EastBank = 6,
		[DisplayText("Eternal Grounds")]
		EternalGrounds = 7,
		[DisplayText("River Flats")]
		RiverFlats = 8,
		[DisplayText("Rocky Pass")]
		RockyPass = 9,
		[DisplayText("Super Dungeon")]
		SuperDungeon = 10,
		[DisplayText("Underground Fortress")]
		UndergroundFortress = 11,
		[DisplayText("Wood Trails")]
		WoodTrails = 12
	}
}
