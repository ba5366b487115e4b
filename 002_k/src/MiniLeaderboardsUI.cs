using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The small leaderboard beside the calendar: the best times on the race date, loaded from the
/// social platform, with the player's own time among them.
/// </summary>
public class MiniLeaderboardsUI : MonoBehaviour
{
	public MenuTween[] menuItems;
	/// <summary>
	/// One label a row, best first; labels past the last row are cleared.
	/// </summary>
	public TextMeshProUGUI[] rowLabels;

	/// <summary>
	/// tweenIn brings the panel in; without it the rows shown are only loaded again.
	/// </summary>
	public void ShowLeaderboard(bool tweenIn)
	{
		if (tweenIn)
		{
			gameObject.SetActive(true);
			foreach (MenuTween item in menuItems)
				item.startTween();
		}
		FetchData();
	}

	public void HideLeaderboard()
	{
		foreach (MenuTween item in menuItems)
			item.reverseTween();
	}

	/// <summary>
	/// Loads the race date's board; each date has its own, named after its seed.
	/// </summary>
	public void FetchData()
	{
		Social.LoadScores("daily_" + RaceManager.singleton.seed, ShowScores);
	}

	void ShowScores(IScore[] scores)
	{
		var result = new LeaderboardResult();
		foreach (IScore score in scores)
			result.rows.Add(new LeaderboardRow { rank = score.rank, name = score.userID, time = score.value, isPlayer = score.userID == Social.localUser.id });

		// A day not raced keeps its default time, long.MaxValue.
		long ownTime = RaceManager.singleton.RaceDayDataToday().time;
		if (ownTime > 0 && ownTime != long.MaxValue && !result.rows.Exists(row => row.isPlayer))
		{
			result.rows.Add(new LeaderboardRow { name = Social.localUser.userName, time = ownTime, isPlayer = true });
			result.rows.Sort((a, b) => a.time.CompareTo(b.time));
			for (int i = 0; i < result.rows.Count; i++)
				result.rows[i].rank = i + 1;
		}

		for (int i = 0; i < rowLabels.Length; i++)
		{
			rowLabels[i].text = i < result.rows.Count
				? result.rows[i].rank + ". " + result.rows[i].name + " " + Utils.FormatFloatToTime(result.rows[i].time / 1000f)
				: string.Empty;
		}
	}
}
