/*
 * Tutorial combat track: a flat 28-unit segment with an enemy car placed on the ground 16 units
 * in, plus a sand plant decoration. The enemy is a pooled car with player control off and computer
 * control on, and it is kept in enemyCar.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Combat: A straight line where the player encounters an enemy.
/// </summary>
public class TutorialCombatTrack : GeneratedTrack {

    public TutorialCombatTrack () {
    }

    public CarControl enemyCar;

    public override void Generate () {

        var positions = new List<Vector2> ();

        Vector2 position = startPathPoint.position;
        position.x += 28f;
        positions.Add (position);

        BuildMainTrack (positions, 10f);

        RaycastHit2D hit = Physics2D.Raycast (new Vector2(startPathPoint.position.x + 16f, GameValues.TRACK_MAX_Y), 
                                                                                                    Vector2.down, 500f, R.Layer.GroundMask);

        CarControl car = PoolSystem.resource (Resource.Car).GetComponent<CarControl> ();
        car.GetComponent<PlayerControl> ().enabled = false;
        car.driver.sprite = ResourceSystem.singleton.driverSprites [8];
        car.body.transform.position = hit.point + new Vector2 (0f, 0.2f);
        // Aligns the car with the ground normal and lifts it 0.2 above the hit point.
        car.body.transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);

        var ai = car.GetComponent<ComputerControl> ();
        ai.enabled = true;
        ai.firstBoost = false;
        ai.Setup (43, 0f);

        // In play mode the car is registered with the battle system and signed off when its pooled
        // object is released; outside play mode it is parented to the track instead.
        if (Application.isPlaying) {
            car.GetComponent<PoolReference> ().willReleaseHandler = () => Game.battleSystem.SignoffTarget (car.combatTarget);
            Game.battleSystem.RegisterTarget (car.combatTarget);
        } else {
            car.transform.parent = transform;
        }

        enemyCar = car;

        var sandPlant = pooledResource (Resource.SandPlant);
        sandPlant.transform.position = RandomDecorativeSpawnSpot(true).position;
    }
}
