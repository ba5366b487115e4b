using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss battle track: a long flat straight, room to outrun the boss's rockets.
/// </summary>
public class BossStraightTrack : GeneratedTrack {

    public override void Generate () {

        var positions = new List<Vector2> ();

        // One point 40 units ahead at the start's height gives a flat piece.
        Vector2 position = startPathPoint.position;
        position.x += 40f;
        positions.Add (position);

        BuildMainTrack (positions, 10f);
    }
}
