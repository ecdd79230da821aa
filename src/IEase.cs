/// <summary>
/// Easing contract with in, out and in-out variants sharing one time, start, change, duration
/// signature.
/// </summary>
public interface IEase
{
	double EaseIn(double t, double b, double c, double d);
	double EaseOut(double t, double b, double c, double d);
	double EaseInOut(double t, double b, double c, double d);
	
}
