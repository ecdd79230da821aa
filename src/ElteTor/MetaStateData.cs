/*
 * Declares MetaStateData with a nested HeroBuild class.
 */
namespace ElteTor
{
	public class MetaStateData
	{
		public class HeroBuild
		{
		}
	}
}
