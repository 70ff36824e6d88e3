/*
 * Smooth 3D gradient noise for the mesh crumble effects. Noise is about -1..1, 0 on every integer
 * lattice point, continuous, and gives the same value for the same input. The permutation table
 * is shuffled from a fixed seed, so every instance makes the same noise field.
 */
using System;

[Serializable]
public class Perlin
{
	private int[] p = new int[512];

	public Perlin()
	{
		System.Random random = new System.Random(0);
		for (int i = 0; i < 256; i++)
		{
			p[i] = i;
		}
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = p[i];
			p[i] = p[j];
			p[j] = swap;
		}
		for (int i = 256; i < 512; i++)
		{
			p[i] = p[i - 256];
		}
	}

	public float Noise(float x, float y, float z)
	{
		int cx = (int)Math.Floor(x) & 255;
		int cy = (int)Math.Floor(y) & 255;
		int cz = (int)Math.Floor(z) & 255;
		x -= (float)Math.Floor(x);
		y -= (float)Math.Floor(y);
		z -= (float)Math.Floor(z);
		// Quintic fade curves keep the noise smooth across cell borders.
		float u = x * x * x * (x * (x * 6 - 15) + 10);
		float v = y * y * y * (y * (y * 6 - 15) + 10);
		float w = z * z * z * (z * (z * 6 - 15) + 10);
		int a = p[cx] + cy, aa = p[a] + cz, ab = p[a + 1] + cz;
		int b = p[cx + 1] + cy, ba = p[b] + cz, bb = p[b + 1] + cz;
		float near = Lerp(v, Lerp(u, Grad(p[aa], x, y, z), Grad(p[ba], x - 1, y, z)), Lerp(u, Grad(p[ab], x, y - 1, z), Grad(p[bb], x - 1, y - 1, z)));
		float far = Lerp(v, Lerp(u, Grad(p[aa + 1], x, y, z - 1), Grad(p[ba + 1], x - 1, y, z - 1)), Lerp(u, Grad(p[ab + 1], x, y - 1, z - 1), Grad(p[bb + 1], x - 1, y - 1, z - 1)));
		return Lerp(w, near, far);
	}

	private static float Lerp(float t, float a, float b)
	{
		return a + t * (b - a);
	}

	// Dot product of the offset with one of twelve edge gradients picked by the hash.
	private static float Grad(int hash, float x, float y, float z)
	{
		int h = hash & 15;
		float u = h < 8 ? x : y;
		float v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
		return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
	}
}
