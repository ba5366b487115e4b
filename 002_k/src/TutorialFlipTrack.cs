/*
 * Tutorial flip track: a rise 20 units in, a 20-unit plateau, then a 40-unit drop, with a rock
 * obstacle placed inactive on the slope and two decorations. flipCount, set from outside, picks
 * the rise height, and topPointPosX records the x where the plateau starts.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Flip: without bounce, resource is just placed on the ground.
/// </summary>
public class TutorialFlipTrack : GeneratedTrack {

    public TutorialFlipTrack () {
    }

    public float topPointPosX;

    public GameObject obstacle;

    // set from tutorial. How many times have we flipped in tutorial so far
    public int flipCount = 0;

    public override void Generate () {

        var positions = new List<Vector2> ();

        Vector2 position = startPathPoint.position;
        position.x += 20f;
        // Rises are 5, 2 and 10 for flipCount 0, 1 and 2; any other count adds none.
        if (flipCount == 0) {
            position.y += 5f;
        }
        if (flipCount == 1) {
            position.y += 2f;
        }
        if (flipCount == 2) {
            position.y += 10f;
        }
        var topHeight = position.y;
        positions.Add (position);

        topPointPosX = position.x;

        position.x += 20f;
        positions.Add (position);

        position.x += 40f;
        // topHeight is an absolute y, so the end lands at y 0: e.g. a start at y 3 with flipCount
        // 0 peaks at 8 and ends at 0.
        position.y -= topHeight;
        positions.Add (position);

        Vector2 lastPositionPoint = position;

        BuildMainTrack (positions, 10f);

        // Place obstacle on ground
        RaycastHit2D hit = Physics2D.Raycast (new Vector2 (lastPositionPoint.x -20f, GameValues.TRACK_MAX_Y), 
                                                                                                                   Vector2.down, 500f, R.Layer.GroundMask);
        obstacle = pooledResource (Resource.RockObstacle);
        obstacle.transform.position = hit.point;
        obstacle.transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
        obstacle.transform.parent = transform;
        // The obstacle is left inactive and stays reachable through the public field.
        obstacle.SetActive (false);

        var sandPlant = pooledResource (Resource.SandPlant);
        sandPlant.transform.position = RandomDecorativeSpawnSpot(true).position;

        var rockformation = pooledResource (Resource.RockFormation);
        rockformation.transform.position = RandomDecorativeSpawnSpot(true).position;
    }
}
