using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Picks entries along the track. Every entry's priority grows with the distance travelled; an
/// entry is due once its priority is above 0, and a picked entry is Reset to minus its average
/// distance. Guaranteed entries go before the others, and an entry with no remaining count is
/// never picked again. Seeded, so the same seed gives the same picks, also after a JSON round
/// trip.
/// </summary>
public class PriorityPool<T> where T : struct {
	public delegate void OnPick(T value, int currentX);
	public event OnPick OnPickEvent;

	public List<PriorityPoolEntry<T>> entries;

	/// <summary>
	/// Picks among the due entries at random, weighted by priority, instead of the highest.
	/// </summary>
	public bool usePriorityAsRandomWeights;

	[JsonProperty] int seed;
	[JsonProperty] int draws;
	[JsonProperty] int lastX;
	System.Random _random;

	public PriorityPool() { }

	public PriorityPool(List<PriorityPoolEntry<T>> entries, int seed) {
		this.entries = entries;
		this.seed = seed;
	}

	System.Random random {
		get {
			if (_random == null) {
				_random = new System.Random(seed);
				for (int i = 0; i < draws; i++) {
					_random.NextDouble();
				}
			}
			return _random;
		}
	}

	/// <summary>
	/// Returns the entry due at currentX that passes filter (null passes all), or default(T) when
	/// none is due.
	/// </summary>
	public T PickEntry(int currentX, System.Func<PriorityPoolEntry<T>, bool> filter) {
		Advance(currentX);

		var due = entries.Where(e => e.remaining != 0 && e.priority > 0 && (filter == null || filter(e))).ToList();
		if (due.Any(e => e.guaranteed && e.remaining > 0)) {
			due = due.Where(e => e.guaranteed && e.remaining > 0).ToList();
		}
		if (due.Count == 0) {
			return default(T);
		}

		PriorityPoolEntry<T> pick = due.OrderByDescending(e => e.priority).First();
		if (usePriorityAsRandomWeights) {
			draws++;
			double roll = random.NextDouble() * due.Sum(e => (double)e.priority);
			foreach (var e in due) {
				pick = e;
				roll -= e.priority;
				if (roll < 0) {
					break;
				}
			}
		}

		pick.Reset();
		if (OnPickEvent != null) {
			OnPickEvent(pick.enumValue, currentX);
		}
		return pick.enumValue;
	}

	/// <summary>
	/// Tells the pool where the picked entry really started, so priorities grow from there.
	/// </summary>
	public void HandledEntry(int startX) {
		Advance(startX);
	}

	void Advance(int x) {
		if (x <= lastX) {
			return;
		}
		foreach (var e in entries) {
			e.priority += x - lastX;
		}
		lastX = x;
	}
}
