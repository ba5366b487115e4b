using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolling ground: four to six stretches of 15 to 25 units, each rising or falling up to 3.
/// </summary>
public class BasicGeneratedTrack : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		int count = random.Next(4, 7);
		for (int i = 0; i < count; i++) {
			position.x += random.NextFloat(15f, 25f);
			position.y = ClampHeight(position.y + random.NextFloat(-3f, 3f));
			points.Add(position);
		}
		BuildMainTrack(points, 10f);
	}
}
