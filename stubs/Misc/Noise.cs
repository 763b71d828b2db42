// Stand-in for Util.Noise (Perlin noise utility shipped with a camera-shake script): 3D Perlin noise in [0, 1], written here from the textbook algorithm.
using System;

public static class Util
{
	public static class Noise
	{
		static readonly int[] perm = MakePermutation();

		/// <summary>A fixed shuffle of 0..255, repeated twice so corner hashes need no wrapping.</summary>
		static int[] MakePermutation()
		{
			var p = new int[512];
			for (int i = 0; i < 256; i++) p[i] = i;
			var random = new Random(1337);
			for (int i = 255; i > 0; i--)
			{
				int j = random.Next(i + 1);
				int t = p[i]; p[i] = p[j]; p[j] = t;
			}
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}

		static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		static double Lerp(double t, double a, double b) { return a + t * (b - a); }

		/// <summary>Dot product of the offset with one of the 12 cube-edge gradients picked by the hash.</summary>
		static double Grad(int hash, double x, double y, double z)
		{
			int h = hash % 12;
			double u = h < 8 ? x : y, v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
			return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
		}

		/// <summary>Smooth noise of a point: 0.5 at every whole-number lattice point, varying smoothly between them.</summary>
		public static float GetNoise(double x, double y, double z)
		{
			double fx = Math.Floor(x), fy = Math.Floor(y), fz = Math.Floor(z);
			int X = (int)((long)fx & 255), Y = (int)((long)fy & 255), Z = (int)((long)fz & 255);
			x -= fx; y -= fy; z -= fz;
			double u = Fade(x), v = Fade(y), w = Fade(z);
			int a = perm[X] + Y, aa = perm[a] + Z, ab = perm[a + 1] + Z;
			int b = perm[X + 1] + Y, ba = perm[b] + Z, bb = perm[b + 1] + Z;
			double n = Lerp(w,
				Lerp(v, Lerp(u, Grad(perm[aa], x, y, z), Grad(perm[ba], x - 1, y, z)),
					Lerp(u, Grad(perm[ab], x, y - 1, z), Grad(perm[bb], x - 1, y - 1, z))),
				Lerp(v, Lerp(u, Grad(perm[aa + 1], x, y, z - 1), Grad(perm[ba + 1], x - 1, y, z - 1)),
					Lerp(u, Grad(perm[ab + 1], x, y - 1, z - 1), Grad(perm[bb + 1], x - 1, y - 1, z - 1))));
			return (float)Math.Max(0.0, Math.Min(1.0, (n + 1.0) / 2.0));
		}
	}
}
