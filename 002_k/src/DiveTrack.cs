using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A steep dive: a short flat, three stretches down 20 to 30 in all over 50 units, then a flat.
/// </summary>
public class DiveTrack : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		float drop = random.NextFloat(20f, 30f);

		position.x += 10f;
		points.Add(position);
		for (int i = 0; i < 3; i++) {
			position.x += 50f / 3f;
			position.y = ClampHeight(position.y - drop / 3f);
			points.Add(position);
		}
		position.x += 20f;
		points.Add(position);

		BuildMainTrack(points, 10f);
	}
}
