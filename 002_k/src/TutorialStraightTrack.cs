/*
 * Tutorial straight track: builds a single flat 28-unit segment from the start point and places
 * one sand plant at a random decorative spot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Straight Track: A flat straight line.
/// </summary>
public class TutorialStraightTrack : GeneratedTrack {

    public TutorialStraightTrack () {
    }

    public override void Generate () {

        var positions = new List<Vector2> ();

        Vector2 position = startPathPoint.position;
        position.x += 28f;
        positions.Add (position);

        BuildMainTrack (positions, 10f);

        var sandPlant = pooledResource (Resource.SandPlant);
        sandPlant.transform.position = RandomDecorativeSpawnSpot(true).position;
    }
}
