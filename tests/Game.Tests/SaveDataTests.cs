/*
 * Checks what survives a reload of stored data: a day's best trophy and time, unlocked parts and
 * the car setup, and the full-game purchase flag. It also checks that seeded weighted pools and
 * the counted random source repeat or resume their picks exactly. Pools are driven through
 * PickEntry at fixed x steps, and a JSON round trip must continue the sequence unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

public class SaveDataTests : EngineTest
{
	[Fact]
	public void AFinishKeepsTheBestTrophyAndTheBestTime()
	{
		bool worthy;
		var race = RaceManager.singleton;
		// The first award, for position 2, stores time 90000 with four splits.
		race.AwardTrophyToCurrentRace(race.TrophyForPosition(2), 90000, new long[] { 1, 2, 3, 4 }, out worthy);
		Assert.False(worthy);
		// A worse position and a slower time return the Silver already kept. After ResetCache,
		// today still holds Silver, 90000 and the first splits.
		var kept = race.AwardTrophyToCurrentRace(race.TrophyForPosition(7), 95000, new long[4], out worthy);

		UserData.ResetCache();
		Assert.Equal(Trophy.Silver, kept);
		Assert.True(worthy);
		Assert.Equal(Trophy.Silver, race.TrophyToday());
		Assert.Equal(90000, race.RaceDayDataToday().time);
		Assert.Equal(new long[] { 1, 2, 3, 4 }, race.RaceDayDataToday().splitTimes);
	}

	[Fact]
	public void UnlockedPartsAndTheCarSetupAreSavedAndReadBack()
	{
		Unlocked.UnlockPart(Parts.Back.Copter);
		// Unlocking twice still leaves a single entry for the part.
		Unlocked.UnlockPart(Parts.Back.Copter);
		CarSetup.SetPart(PartType.Back, Parts.Back.Copter);

		UserData.ResetCache();
		Assert.Single(Unlocked.UnlockedPartsForType(PartType.Back), p => p.partData.id == Parts.Back.Copter.id);
		Assert.Equal(Parts.Back.Copter.id, UserData.CarSetup.backId);
	}

	[Fact]
	public void NothingIsPurchasedUnlessTheGamesOwnFlagSaysSo()
	{
		var billing = BillingManager.singleton;
		Assert.False(billing.IsProductPurchased(InAppPurchase.FreeCheckpoints.id()));
		Assert.False(billing.IsProductPurchased(InAppPurchase.CoinPack1.id()));

		// The full-game flag makes the free-checkpoints product count as bought, but not the coin
		// pack.
		UserData.FullGameUnlocked = true;
		Assert.True(billing.IsProductPurchased(InAppPurchase.FreeCheckpoints.id()));
		Assert.False(billing.IsProductPurchased(InAppPurchase.CoinPack1.id()));
	}

	/// <summary>
	/// Builds a seeded pool of four entries with usePriorityAsRandomWeights set; the same seed must
	/// give the same picks.
	/// </summary>
	static PriorityPool<TrackPart> Pool(int seed)
	{
		var pool = new PriorityPool<TrackPart>(new List<PriorityPoolEntry<TrackPart>> {
			new PriorityPoolEntry<TrackPart>(TrackPart.BasicDesert, 32),
			new PriorityPoolEntry<TrackPart>(TrackPart.Ramp, 600),
			new PriorityPoolEntry<TrackPart>(TrackPart.Bumpy, 300),
			new PriorityPoolEntry<TrackPart>(TrackPart.HandMadeLoop, 900, -900, 1, false),
		}, seed);
		pool.usePriorityAsRandomWeights = true;
		return pool;
	}

	/// <summary>
	/// Takes one pick every 40 along x, from "from" up to but not including "to": 0 to 2000 gives
	/// 50 picks, and 0 to 1000 gives 25.
	/// </summary>
	static List<TrackPart> Picks(PriorityPool<TrackPart> pool, int from, int to)
	{
		var picks = new List<TrackPart>();
		for (int x = from; x < to; x += 40) picks.Add(pool.PickEntry(x, null));
		return picks;
	}

	[Fact]
	public void APoolPicksTheSameAfterASaveAndALimitedEntryOnlyOnce()
	{
		var first = Pool(7);
		var picks = Picks(first, 0, 2000);
		Assert.Equal(picks, Picks(Pool(7), 0, 2000));
		// HandMadeLoop appears exactly once in the 50 picks.
		Assert.Single(picks, TrackPart.HandMadeLoop);

		var saved = Pool(7);
		Picks(saved, 0, 1000);
		// A pool serialised after 25 picks and read back must go on with picks 26 to 50 of the
		// unsaved run.
		var restored = JsonConvert.DeserializeObject<PriorityPool<TrackPart>>(JsonConvert.SerializeObject(saved));
		Assert.Equal(picks.Skip(25), Picks(restored, 1000, 2000));
	}

	[Fact]
	public void APoolPicksNothingBeforeAnEntryIsDueAndGuaranteedEntriesFirst()
	{
		var pool = new PriorityPool<Interactive>(new List<PriorityPoolEntry<Interactive>> {
			new PriorityPoolEntry<Interactive>(Interactive.CoinsAlongTrack, 100, 50),
			new PriorityPoolEntry<Interactive>(Interactive.EnemyToShoot, 100, 20, 1, true),
			new PriorityPoolEntry<Interactive>(Interactive.Assassin, 1000),
		}, 1);
		var fired = new List<Interactive>();
		pool.OnPickEvent += (value, x) => fired.Add(value);

		// The guaranteed EnemyToShoot comes first at 0, then CoinsAlongTrack at 0. At 50 nothing
		// is due, so None is returned. At 101, with the enemy filtered out, coins are picked
		// again.
		Assert.Equal(Interactive.EnemyToShoot, pool.PickEntry(0, null));
		Assert.Equal(Interactive.CoinsAlongTrack, pool.PickEntry(0, null));
		Assert.Equal(Interactive.None, pool.PickEntry(50, null));
		Assert.Equal(Interactive.CoinsAlongTrack, pool.PickEntry(101, e => e.enumValue != Interactive.EnemyToShoot));
		// OnPickEvent fires for every pick but not for None.
		Assert.Equal(new[] { Interactive.EnemyToShoot, Interactive.CoinsAlongTrack, Interactive.CoinsAlongTrack }, fired);
	}

	[Fact]
	public void CyclingRepeatsTheCountedDraws()
	{
		// Both runs make the uncounted draw, so the counted draws start from the same place in
		// each generator.
		var run = new Rondom(new Random(42));
		run.RangeNoIndexKnowWhatYouAreDoing(0, 10);
		run.Range(0, int.MaxValue);
		run.Range(0, 5);
		var next = run.Range(0, int.MaxValue);

		var resumed = new Rondom(new Random(42));
		resumed.RangeNoIndexKnowWhatYouAreDoing(0, 10);
		// Cycle(2) replays the two counted draws: randomIndex becomes 2, and the next draw matches
		// the first run's fourth.
		resumed.Cycle(2);
		Assert.Equal(2, resumed.randomIndex);
		Assert.Equal(next, resumed.Range(0, int.MaxValue));
	}
}
