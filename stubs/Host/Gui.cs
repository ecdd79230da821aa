// Stand-in host for Unity's immediate-mode GUI: keeps what GUI.Label drew this frame.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Gui
	{
		public struct Label
		{
			public Rect Position;
			public string Text;

			public Label(Rect position, string text)
			{
				Position = position;
				Text = text;
			}
		}

		public static readonly List<Label> Labels = new List<Label>();

		static Gui()
		{
			Engine.FrameStarting += Labels.Clear;
			Engine.Resetting += Labels.Clear;
		}
	}
}
