using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A run-up, a ramp 3 to 6 high, a drop to below the run-up and a long flat to land on.
/// </summary>
public class RampGeneratedTrack : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		float rise = random.NextFloat(3f, 6f);

		position.x += 15f;
		points.Add(position);
		position += new Vector2(12f, rise);
		points.Add(position);
		position.x += 3f;
		points.Add(position);
		position += new Vector2(20f, -rise - 1f);
		points.Add(position);
		position.x += 30f;
		points.Add(position);

		BuildMainTrack(points, 10f);
	}
}
