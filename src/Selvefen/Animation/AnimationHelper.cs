using UnityEngine;

namespace Selvefen.Animation
{
	public static class AnimationHelper
	{
		private static readonly AnimationCurve _bellCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));

		/// <summary>
		/// Rises from 0 to 1 at the half-way time and falls back to 0, for there-and-back motion such as a jump arc.
		/// </summary>
		public static AnimationCurve BellCurve { get { return _bellCurve; } }
	}
}
