// Stand-in for Unity's UnityEngine (engine host): game time, advanced only when the host steps a frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float time
		{
			get { return (float)now; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)now; }
		}
	}
}
