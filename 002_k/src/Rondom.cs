/// <summary>
/// Wraps a seeded System.Random and counts the draws made through Range, so a run can be brought
/// back to the same point in the sequence with Cycle.
/// </summary>
public class Rondom {
	readonly System.Random random;

	public int randomIndex { get; private set; }

	public Rondom(System.Random random) {
		this.random = random;
	}

	/// <summary>
	/// max is exclusive. The draw is counted.
	/// </summary>
	public int Range(int min, int max) {
		randomIndex++;
		return random.Next(min, max);
	}

	/// <summary>
	/// Not counted, so Cycle does not repeat it: only for draws made the same way on every path.
	/// </summary>
	public int RangeNoIndexKnowWhatYouAreDoing(int min, int max) {
		return random.Next(min, max);
	}

	/// <summary>
	/// Makes count counted draws, so the sequence stands where it stood after that many.
	/// </summary>
	public void Cycle(int count) {
		for (int i = 0; i < count; i++) {
			Range(0, int.MaxValue);
		}
	}
}
