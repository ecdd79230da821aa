/*
 * Quest kinds numbered from 1; the default value 0 names none.
 */
namespace LevelData
{
	public enum QuestType
	{
		Story = 1,
		Mini = 2,
		Bounty = 3
	}
}
