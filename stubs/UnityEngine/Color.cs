// Stand-in for Unity's UnityEngine (engine host): an RGBA colour with components from 0 to 1.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }

		/// <summary>
		/// Unity prints RGBA with three decimals each, so this format differs.
		/// </summary>
		public override string ToString()
		{
			return FormattableString.Invariant($"colour r={r} g={g} b={b} a={a}");
		}
	}
}
