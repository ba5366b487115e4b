using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first part: 70 units of flat ground where the car lands, with the start line 45 in. The
/// player crossing it starts the race clock and lets go of any handbrake.
/// </summary>
public class EntryTrack : GeneratedTrack {
	bool started;

	public override void Generate() {
		Vector2 position = startPathPoint.position;
		BuildMainTrack(new List<Vector2> { position + new Vector2(70f, 0f) }, 10f);

		var startLine = Instantiate(Resources.Load<GameObject>(k.Resources.START_LINE), transform);
		startLine.transform.position = position + new Vector2(45f, 0f);
	}

	protected override bool PlacesInteractives() {
		return false;
	}

	/// <summary>
	/// Each of the car's colliders crosses the line; only the first crossing counts.
	/// </summary>
	public void StartLineTriggered() {
		if (started) {
			return;
		}
		started = true;
		Game.singleton.StartTracking();
		foreach (HandBrakeStart handBrake in FindObjectsOfType<HandBrakeStart>()) {
			handBrake.Release();
		}
	}
}
