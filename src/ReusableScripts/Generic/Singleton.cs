namespace ReusableScripts.Generic
{
	/// <summary>
	/// One shared instance of T, created on first access.
	/// </summary>
	public abstract class Singleton<T>
		where T : class, new()
	{
		private static T _instance = null;


		public static T Instance
		{
			get { return _instance ?? ( _instance = new T() ); }
		}
	}
}
