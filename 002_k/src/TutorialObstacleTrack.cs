/*
 * Tutorial obstacle track: a flat 70-unit segment with a rock obstacle on the ground 1 unit past
 * the start, kept in the public field and parented to the track, plus one sand plant.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Obstacle: A straight line with a rock obstacle.
/// </summary>
public class TutorialObstacleTrack : GeneratedTrack {

    public TutorialObstacleTrack () {
    }

    public GameObject obstacle;

    public override void Generate () {

        var positions = new List<Vector2> ();

        Vector2 position = startPathPoint.position;
        position.x += 70f;
        positions.Add (position);

        BuildMainTrack (positions, 10f);

        // Place obstacle on ground
        RaycastHit2D hit = Physics2D.Raycast (new Vector2 (startPathPoint.position.x + 1f, GameValues.TRACK_MAX_Y), 
                                                                                                                   Vector2.down, 500f, R.Layer.GroundMask);
        obstacle = pooledResource (Resource.RockObstacle);
        // Unlike the flip track's obstacle, this one stays active, tilted to match the ground
        // normal.
        obstacle.transform.position = hit.point;
        obstacle.transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
        obstacle.transform.parent = transform;

        var sandPlant = pooledResource (Resource.SandPlant);
        sandPlant.transform.position = RandomDecorativeSpawnSpot(true).position;
    }
}
