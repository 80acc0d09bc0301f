// Stand-in for the engine's standard assets that randomPos uses: Perlin and SmoothRandom.
using System;

namespace UnityEngine
{
	public class Perlin
	{
	}

	public static class SmoothRandom
	{
		// A smooth vector, each part within -1..1, moving with Time.time * speed: value noise, one
		// random value at each whole step, blended smoothly between them.
		public static Vector3 GetVector3(float speed)
		{
			float t = Time.time * speed;
			return new Vector3(Noise(t, 0), Noise(t, 1), Noise(t, 2));
		}

		static float Noise(float t, int axis)
		{
			int step = (int)Math.Floor(t);
			float f = t - step;
			f = f * f * (3 - 2 * f);
			float a = Value(step, axis);
			return a + (Value(step + 1, axis) - a) * f;
		}

		static float Value(int step, int axis)
		{
			uint h = (uint)(step * 374761393 + axis * 668265263);
			h = (h ^ (h >> 13)) * 1274126177;
			return (h ^ (h >> 16)) / (float)uint.MaxValue * 2 - 1;
		}
	}
}
