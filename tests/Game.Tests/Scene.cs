using System;
using Encounter;
using Host;

namespace Game.Tests
{
	/// <summary>
	/// Starts the game scene of the first tile as the start program does, on a fresh engine.
	/// </summary>
	public static class Scene
	{
		public static void Load(bool humanFirstPlayer = false)
		{
			Engine.Reset();
			Program.Start(humanFirstPlayer);
		}

		public static bool RunUntil(Func<bool> condition, float limitSeconds = 600f)
		{
			return Engine.RunUntil(condition, limitSeconds);
		}
	}
}
