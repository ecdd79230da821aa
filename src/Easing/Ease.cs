/*
 * Maps an equation and an ease type to a delegate that moves from start value b by change c over
 * duration d, evaluated at time t. Each equation class supplies in, out and in-out variants. Every
 * in-out variant except Linear and Sine runs the in curve over the first half and the out curve
 * over the second, each with half the change.
 */
using System;

namespace Easing
{
	/// <summary>
	/// Penner's easing equations, each an IEase; GetDelegate picks one method of one of them.
	/// </summary>
	public static class Ease
	{
		/// <summary>
		/// Indexed by (int)EaseEquation, so this order must match the enum's declaration order.
		/// PowerEase(5) appears twice, so two slots give the same curve.
		/// </summary>
		private static readonly IEase[] _equations =
		{
			new BackEase(), new BounceEase(), new CircEase(), new PowerEase(3), new ElasticEase(), new ExpoEase(),
			new LinearEase(), new PowerEase(2), new PowerEase(4), new PowerEase(5), new SineEase(), new PowerEase(5)
		};


		public static EaseDelegate GetDelegate(EaseEquation equation, EaseType type)
		{
			// An equation value outside the array's range throws IndexOutOfRangeException.
			IEase ease = _equations[(int)equation];

			switch (type)
			{
				case EaseType.EaseIn:
					return ease.EaseIn;
				case EaseType.EaseOut:
					return ease.EaseOut;
				default:
					return ease.EaseInOut;
			}
		}


		/// <summary>
		/// Quad, Cubic, Quart, Quint and Strong: t to the given power.
		/// </summary>
		private class PowerEase : IEase
		{
			private readonly int _power;

			public PowerEase(int power)
			{
				_power = power;
			}

			public double EaseIn(double t, double b, double c, double d)
			{
				// Example: with power 2, t=5, d=10, b=0 and c=100, the result is 100 * 0.5^2 = 25.
				return c * Math.Pow(t / d, _power) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				// Mirror of EaseIn. With the same numbers it gives 100 - 100 * 0.5^2 = 75, fast at
				// the start and slow at the end.
				return c - c * Math.Pow(1 - t / d, _power) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				// At t=d/2 both halves meet at b + c/2. Passing t*2 and t*2-d stretches each half
				// back over the full duration d.
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}

		private class LinearEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				return c * t / d + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				return c * t / d + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return c * t / d + b;
			}
		}

		private class SineEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				return -c * Math.Cos(t / d * (Math.PI / 2)) + c + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				return c * Math.Sin(t / d * (Math.PI / 2)) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return -c / 2 * (Math.Cos(Math.PI * t / d) - 1) + b;
			}
		}

		private class ExpoEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				// The t=0 guard is needed because 2^(-10) is not exactly zero, so the curve would
				// otherwise start slightly above b.
				return t == 0 ? b : c * Math.Pow(2, 10 * (t / d - 1)) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				// Likewise pins t=d to exactly b+c, since 1-2^(-10) falls just short of the end.
				return t == d ? b + c : c * (1 - Math.Pow(2, -10 * t / d)) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}

		private class CircEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				return -c * (Math.Sqrt(1 - (t / d) * (t / d)) - 1) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				// Shifts t to run from -1 to 0, so the square root is 0 at the start, giving b,
				// and 1 at the end, giving b+c.
				t = t / d - 1;
				return c * Math.Sqrt(1 - t * t) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}

		private class BackEase : IEase
		{
			private const double _overshoot = 1.70158;

			public double EaseIn(double t, double b, double c, double d)
			{
				t /= d;
				return c * t * t * ((_overshoot + 1) * t - _overshoot) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				t = t / d - 1;
				return c * (t * t * ((_overshoot + 1) * t + _overshoot) + 1) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}

		private class ElasticEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				if (t == 0 || t == d)
				{
					return t == 0 ? b : b + c;
				}

				// The oscillation period is 30% of the duration. Subtracting p/4 shifts the phase
				// so that at t=d the sine is -1 and the result lands on b+c.
				double p = d * 0.3;
				t = t / d - 1;
				return -(c * Math.Pow(2, 10 * t) * Math.Sin((t * d - p / 4) * (2 * Math.PI) / p)) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				if (t == 0 || t == d)
				{
					return t == 0 ? b : b + c;
				}

				double p = d * 0.3;
				t /= d;
				return c * Math.Pow(2, -10 * t) * Math.Sin((t * d - p / 4) * (2 * Math.PI) / p) + c + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}

		private class BounceEase : IEase
		{
			public double EaseIn(double t, double b, double c, double d)
			{
				// Runs the out curve backwards in time and flips it. At t=0 this gives c -
				// EaseOut(d, 0, c, d) + b = c - c + b = b.
				return c - EaseOut(d - t, 0, c, d) + b;
			}

			public double EaseOut(double t, double b, double c, double d)
			{
				t /= d;

				// Four parabolic segments split at 1, 2 and 2.5 out of 2.75 of the normalised
				// time, with each bounce lower than the last. At t=1 the final segment gives
				// 7.5625 * (0.125/2.75)^2 + 0.984375 = 1.
				if (t < 1 / 2.75)
				{
					return c * (7.5625 * t * t) + b;
				}

				if (t < 2 / 2.75)
				{
					t -= 1.5 / 2.75;
					return c * (7.5625 * t * t + 0.75) + b;
				}

				if (t < 2.5 / 2.75)
				{
					t -= 2.25 / 2.75;
					return c * (7.5625 * t * t + 0.9375) + b;
				}

				t -= 2.625 / 2.75;
				return c * (7.5625 * t * t + 0.984375) + b;
			}

			public double EaseInOut(double t, double b, double c, double d)
			{
				return t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
			}
		}
	}
}
