/*
 * Generates a straight metal rail from the path's start point: two points, each 40 to 60 units
 * further along x, with the height moved by up to 2 either way and clamped, go to BuildMainTrack.
 * PathType picks the environment's metal sprite, or the stone wall.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A long straight metal rail in two stretches of 40 to 60 units, gently sloped.
/// </summary>
public class MetalPath : GeneratedTrack {

	public override void Generate() {
		var points = new List<Vector2>();
		Vector2 position = startPathPoint.position;
		for (int i = 0; i < 2; i++) {
			position.x += random.NextFloat(40f, 60f);
			// The change adds to the previous point's height, so the second point can sit up to 4
			// from the start before clamping.
			position.y = ClampHeight(position.y + random.NextFloat(-2f, 2f));
			points.Add(position);
		}
		BuildMainTrack(points, 10f);
	}

	public override PathSpriteType PathType() {
		switch (environment) {
			case TrackEnvironment.Snow: return PathSpriteType.SnowMetalPath;
			case TrackEnvironment.Jungle: return PathSpriteType.JungleMetalPath;
			case TrackEnvironment.Fire: return PathSpriteType.FireMetalPath;
			default: return PathSpriteType.StoneWall;
		}
	}
}
