// Stand-in for Unity's UnityEngine (engine host): random numbers.
namespace UnityEngine
{
	/// <summary>
	/// Only the two Range overloads exist; Unity's InitState and state are absent.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
		}
	}
}
