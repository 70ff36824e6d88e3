/*
 * Checks Perlin.Noise for four properties. It is zero at an integer lattice point and identical
 * from a fresh instance. It changes by under 0.01 for a 0.001 step. Along a sampled line it
 * reaches beyond ±0.1 while staying within ±1.1.
 */
using System;
using Xunit;

public class PerlinTests
{
	[Fact]
	public void NoiseIsSmoothBoundedZeroOnTheLatticeAndRepeatable()
	{
		Perlin noise = new Perlin();
		Assert.Equal(0f, noise.Noise(3, -2, 7));
		float min = 0, max = 0;
		for (float x = 0.05f; x < 8; x += 0.1f)
		{
			float value = noise.Noise(x, x * 0.7f + 0.3f, 1.6f - x);
			Assert.Equal(value, new Perlin().Noise(x, x * 0.7f + 0.3f, 1.6f - x));
			Assert.InRange(Math.Abs(noise.Noise(x + 0.001f, x * 0.7f + 0.3f, 1.6f - x) - value), 0, 0.01f);
			min = Math.Min(min, value);
			max = Math.Max(max, value);
		}
		Assert.InRange(min, -1.1f, -0.1f);
		Assert.InRange(max, 0.1f, 1.1f);
	}
}
