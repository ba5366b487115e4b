using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A metal run-up ending in a kicker, a gap of 6 to 8 units, and a landing 2 lower.
/// </summary>
public class MetalMindTheGap : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		position.x += 20f;
		points.Add(position);
		position += new Vector2(8f, 1.5f);
		points.Add(position);
		BuildMainTrack(points, 10f);

		position.x += random.NextFloat(6f, 8f);
		position.y -= 2f;
		var landing = new List<Vector2> { position, position + new Vector2(30f, 0f) };
		BuildGround(landing, 10f);
	}

	public override PathSpriteType PathType() {
		return environment == TrackEnvironment.Snow ? PathSpriteType.SnowMetalPath : PathSpriteType.StoneWall;
	}
}
