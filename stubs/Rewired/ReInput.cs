// Stand-in for the Rewired input library: players whose actions are read, by action name, from the host's device.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		static ReInput()
		{
			Host.Engine.Resetting += () => players = new PlayerHelper();
		}

		public static PlayerHelper players { get; private set; } = new PlayerHelper();

		public sealed class PlayerHelper
		{
			private readonly Dictionary<int, Player> _players = new Dictionary<int, Player>();

			public Player GetPlayer(int playerId)
			{
				Player player;
				if (!_players.TryGetValue(playerId, out player))
					_players[playerId] = player = new Player();
				return player;
			}
		}
	}

	/// <summary>
	/// Every player reads the one host device: an action is the device button or axis of the same name.
	/// </summary>
	public sealed class Player
	{
		private const float DoubleClickTime = 0.3f;

		private readonly Dictionary<string, (int frame, float time, bool isDouble)> _presses = new Dictionary<string, (int, float, bool)>();

		public bool GetButtonDown(string actionName) { return Host.Device.GetButtonDown(actionName); }
		public bool GetButtonUp(string actionName) { return Host.Device.GetButtonUp(actionName); }
		public float GetAxis(string actionName) { return Host.Device.GetAxis(actionName); }

		public Vector2 GetAxis2D(string xActionName, string yActionName)
		{
			return new Vector2(GetAxis(xActionName), GetAxis(yActionName));
		}

		/// <summary>
		/// True on the frame of a press that follows the previous one within the double click time; a third press
		/// starts a new pair.
		/// </summary>
		public bool GetButtonDoubleClickDown(string actionName)
		{
			if (!GetButtonDown(actionName))
				return false;
			(int frame, float time, bool isDouble) last;
			bool pressed = _presses.TryGetValue(actionName, out last);
			if (!pressed || last.frame != Time.frameCount)
			{
				bool isDouble = pressed && !last.isDouble && Time.time - last.time <= DoubleClickTime;
				_presses[actionName] = last = (Time.frameCount, Time.time, isDouble);
			}
			return last.isDouble;
		}
	}
}
