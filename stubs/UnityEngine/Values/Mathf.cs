// Stand-in for the Unity engine (UnityEngine): Mathf (float math, Perlin noise) and Random (one System.Random behind it).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		/// <summary>Halves round to the even neighbour, as in Unity.</summary>
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		/// <summary>2D gradient noise, about 0..1, smooth, and the same for the same point every run.</summary>
		public static float PerlinNoise(float x, float y) => Util.Noise.GetNoise(x, y, 0.0);
	}

	public static class Random
	{
		/// <summary>
		/// This is System.Random, so a given seed gives a different sequence here than the same
		/// seed gives in Unity, which uses its own xorshift generator.
		/// </summary>
		static System.Random rng;
		static int currentSeed = Environment.TickCount;

		static System.Random Rng => rng ?? (rng = new System.Random(currentSeed));

		public static int seed
		{
			get => currentSeed;
			set { currentSeed = value; rng = new System.Random(value); }
		}

		public static void InitState(int s) => seed = s;

		/// <summary>0..1, both ends included.</summary>
		public static float value => (float)(Rng.Next(0x1000000 + 1) / (double)0x1000000);

		/// <summary>min (included) to max (included).</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>min (included) to max (excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? min + Rng.Next(max - min) : max + 1 + Rng.Next(min - max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = Rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(Rng.NextDouble());
				return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
			}
		}

		public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(Rng.NextDouble(), 1.0 / 3.0);

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = Rng.NextDouble() * 2 - 1, a = Rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
			}
		}
	}
}
