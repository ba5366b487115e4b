using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flat 60-unit part with a checkpoint halfway. The player's car entering its zone stops at the
/// checkpoint and the game enters the checkpoint; the car leaving the zone lets the race go on.
/// </summary>
public class CheckpointTrack : GeneratedTrack {
	/// <summary>
	/// Counted from 1.
	/// </summary>
	public int index;
	public Checkpoint checkpoint;
	int playerCollidersInside;

	public override void Generate() {
		Vector2 position = startPathPoint.position;
		BuildMainTrack(new List<Vector2> { position + new Vector2(60f, 0f) }, 10f);

		checkpoint = new GameObject("Checkpoint").AddComponent<Checkpoint>();
		checkpoint.transform.SetParent(transform, false);
		checkpoint.transform.position = position + new Vector2(30f, 0f);
		checkpoint.targetStop = new GameObject("TargetStop").transform;
		checkpoint.targetStop.SetParent(checkpoint.transform, false);
		checkpoint.targetStop.localPosition = new Vector2(0f, 1.2f);
		checkpoint.crew = new GameObject("Crew");
		checkpoint.crew.transform.SetParent(checkpoint.transform, false);
		checkpoint.crew.SetActive(false);

		// The zone spans the part, 40 high.
		gameObject.layer = LayerMask.NameToLayer(R.Layer.Checkpoint);
		var zone = gameObject.AddComponent<BoxCollider2D>();
		zone.isTrigger = true;
		zone.size = new Vector2(50f, 40f);
		zone.offset = position + new Vector2(30f, 10f);
	}

	protected override bool PlacesInteractives() {
		return false;
	}

	public void ActivateCrew() {
		checkpoint.crew.SetActive(true);
	}

	/// <summary>
	/// Each of the car's colliders enters on its own; the first one in stops the car.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		CarControl car = collider.GetComponentInParent<CarControl>();
		if (car == null || !car.isPlayer) {
			return;
		}
		if (playerCollidersInside++ == 0) {
			car.targetTransform = checkpoint.targetStop;
			Game.singleton.EnteredCheckpoint(this);
		}
	}

	/// <summary>
	/// The last of the car's colliders out leaves the checkpoint.
	/// </summary>
	void OnTriggerExit2D(Collider2D collider) {
		CarControl car = collider.GetComponentInParent<CarControl>();
		if (car == null || !car.isPlayer || playerCollidersInside == 0) {
			return;
		}
		if (--playerCollidersInside == 0) {
			Game.singleton.ExitedCheckpoint();
		}
	}
}
