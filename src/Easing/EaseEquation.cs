/*
 * Twelve easing curve families, numbered 0 (Back) through 11 (Strong).
 */
namespace Easing
{
	public enum EaseEquation
	{
		Back = 0, 
		Bounce, 
		Circ, 
		Cubic, 
		Elastic, 
		Expo, 
		Linear, 
		Quad, 
		Quart, 
		Quint, 
		Sine,
		Strong
	}
}
