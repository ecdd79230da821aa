using System;

namespace Easing
{
	/// <summary>
	/// 	Delegate for all easing functions
	/// </summary>
	/// <param name="t">Current time</param>
	/// <param name="b">Starting value</param>
	/// <param name="c">Change in value</param>
	/// <param name="d">Duration</param>
	public delegate Double EaseDelegate(double t, double b, double c, double d);
}
