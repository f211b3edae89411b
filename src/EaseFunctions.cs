using System;

/// <summary>
/// Easing curves in the (time, start, change, duration) form. The callers pass (t, 0, 1, 1) and
/// cast the result to float, so each curve maps 0..1 onto 0..1 with its own shape.
/// </summary>
public static class EaseFunctions
{
	public delegate double EaseDelegate(double t, double b, double c, double d);

	public static double Linear(double t, double b, double c, double d)
	{
		return c * t / d + b;
	}

	public static double QuadEaseOut(double t, double b, double c, double d)
	{
		t /= d;
		return -c * t * (t - 2) + b;
	}

	public static double CubicEaseOut(double t, double b, double c, double d)
	{
		t = t / d - 1;
		return c * (t * t * t + 1) + b;
	}

	public static double ExpoEaseOut(double t, double b, double c, double d)
	{
		return (t == d) ? b + c : c * (-Math.Pow(2, -10 * t / d) + 1) + b;
	}

	/// <summary>Overshoots past the end by about 10% before settling.</summary>
	public static double BackEaseOut(double t, double b, double c, double d)
	{
		const double s = 1.70158;
		t = t / d - 1;
		return c * (t * t * ((s + 1) * t + s) + 1) + b;
	}

	/// <summary>Springs past the end and rings down, with a period of 0.3 of the duration.</summary>
	public static double ElasticEaseOut(double t, double b, double c, double d)
	{
		if (t == 0) return b;
		t /= d;
		if (t == 1) return b + c;
		double p = d * 0.3;
		double s = p / 4;
		return c * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b;
	}
}
