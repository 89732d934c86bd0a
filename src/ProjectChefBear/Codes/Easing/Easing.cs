/*
 * Easing curves taking elapsed time t, start value b, total change c and duration d; each returns
 * b at t = 0 and b + c at t = d.
 */
using UnityEngine;

public class Easing
{
	public static float Linear(float t, float b, float c, float d)
	{
		return c * (t / d) + b;
	}

	public static float OutCubic(float t, float b, float c, float d)
	{
		t /= d;
		t--;
		return c * (t * t * t + 1) + b;
	}

	public static float Bounce(float t, float b, float c, float d)
	{
		// Four parabolic arcs joined at t/d = 1/2.75, 2/2.75 and 2.5/2.75; the last arc ends
		// exactly at b + c.
		if ((t /= d) < (1 / 2.75))
		{
			return c * (7.5625f * t * t) + b;
		}
		else if (t < (2 / 2.75))
		{
			return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + .75f) + b;
		}
		else if (t < (2.5 / 2.75))
		{
			return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + .9375f) + b;
		}
		else
		{
			return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + .984375f) + b;
		}
	}

	public static float Elastic(float t, float b, float c, float d)
	{
		t /= d;
		float ts = t * t;
		float tc = ts * t;
		return b + c * (56 * tc * ts + -175 * ts * ts + 200 * tc + -100 * ts + 20 * t);
	}

	public static float OutBackCubic(float t, float b, float c, float d)
	{
		t /= d;
		float ts = t * t;
		float tc = ts * t;
		// Overshoots the target partway through: at t = d/2 this gives b + 1.25c.
		return b + c * (4 * tc + -9 * ts + 6 * t);
	}
}
