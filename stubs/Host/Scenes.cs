// Stand-in host for Unity's scene files: the builders that make each scene's objects.
using System;
using System.Collections.Generic;

namespace Host
{
	public static class Scenes
	{
		private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();

		public static void Register(string name, Action build)
		{
			_builders[name] = build;
		}

		internal static bool TryGetBuilder(string name, out Action build)
		{
			return _builders.TryGetValue(name, out build);
		}
	}
}
