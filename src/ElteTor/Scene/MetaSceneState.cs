/*
 * Meta scene states; None is 0, then QuestMap 1 through ItemShop 4.
 */
namespace ElteTor.Scene
{
	public enum MetaSceneState
	{
		None = 0,
		QuestMap,
		HeroSelection,
		HeroBuilder,
		ItemShop
	}
}
