/*
 * Base class that requires each subclass to supply an assets folder path.
 */
namespace ReusableScripts.Generic
{
	public abstract class ItemRegistry
	{
		protected abstract string _assetsFolderPath
		{
			get;
		}
	}
}
