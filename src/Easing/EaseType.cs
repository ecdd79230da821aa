/*
 * Chooses the ease direction: EaseIn 0, EaseOut 1, EaseInOut 2.
 */
namespace Easing
{
	public enum EaseType
	{
		EaseIn = 0,
		EaseOut,
		EaseInOut
	}
}
