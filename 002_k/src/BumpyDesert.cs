using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ten to fourteen small bumps, 5 to 7 units apart, on a slowly drifting line.
/// </summary>
public class BumpyDesert : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		float baseline = position.y;
		int count = random.Next(10, 15);
		for (int i = 0; i < count; i++) {
			baseline = ClampHeight(baseline + random.NextFloat(-1f, 1f));
			position.x += random.NextFloat(5f, 7f);
			// Alternately 0.4 above and 0.1 below the line; the last point is back on it.
			position.y = i == count - 1 ? baseline : baseline + (i % 2 == 0 ? 0.4f : -0.1f);
			points.Add(position);
		}
		BuildMainTrack(points, 10f);
	}
}
