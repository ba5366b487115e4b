/*
 * Ramp-template track: after the base setup it lowers the start point and lays four points 20, 20,
 * 20 and 30 units apart, the last three each shifted up or down by up to 5. It then builds the
 * track through them and drops a coin onto it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  TEMPLATE: A Ramp in a constant direction.
/// </summary>
public class TemplateTrack : GeneratedTrack {

    public TemplateTrack () {
    }

    public override void Generate () {

        base.Generate ();

        var positions = new List<Vector2> ();

        startPathPoint.position.y -= 0.2f; // lower the start end a bit
        startPathPoint.inControlPoint = new Vector2 (0.1f, 0.0f);
        Vector2 position = startPathPoint.position;
        position.x += 20f;
        positions.Add (position);

        Vector2 firstPosition = position;
        position.x += 20f;
        position.y += random.NextFloat (-5f, 5f);
        positions.Add (position);

        position.x += 20f;
        position.y += random.NextFloat (-5f, 5f);
        positions.Add (position);

        position.x += 30f;
        position.y += random.NextFloat (-5f, 5f);
        positions.Add (position);

        BuildMainTrack (positions, 10f);

        // Place coin physically on track
        var coin = pooledResource (Resource.Coin);
        // Casts down from TRACK_MAX_Y at the first point's x with no layer mask; the coin sits 0.5
        // above the hit.
        RaycastHit2D hit = Physics2D.Raycast (new Vector2 (firstPosition.x, GameValues.TRACK_MAX_Y), Vector2.down);
        coin.transform.position = hit.point + new Vector2 (0f, 0.5f);
    }

    public override PathSpriteType PathType () {
        return PathSpriteType.RampPath;
    }
}
