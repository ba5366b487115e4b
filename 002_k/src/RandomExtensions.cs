/// <summary>
/// One draw per call, so a seeded sequence stays in step.
/// </summary>
public static class RandomExtensions
{
	public static float NextFloat(this System.Random random, float min, float max)
	{
		return min + (float)random.NextDouble() * (max - min);
	}
}
