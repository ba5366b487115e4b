using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 80 units of flat ground with the finish line 10 in; the player crossing it finishes the race.
/// </summary>
public class FinishTrack : GeneratedTrack {

	public override void Generate() {
		Vector2 position = startPathPoint.position;
		BuildMainTrack(new List<Vector2> { position + new Vector2(80f, 0f) }, 10f);

		var line = gameObject.AddComponent<BoxCollider2D>();
		line.isTrigger = true;
		line.size = new Vector2(1f, 40f);
		line.offset = position + new Vector2(10f, 10f);
	}

	protected override bool PlacesInteractives() {
		return false;
	}

	void OnTriggerEnter2D(Collider2D collider) {
		CarControl car = collider.GetComponentInParent<CarControl>();
		if (car != null && car.isPlayer) {
			Game.singleton.Finish();
		}
	}
}
