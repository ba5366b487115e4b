/*
 * Carries optional placement for an object taken from the pool. The has-flags and parent tell
 * GameObjectPool.Get which values to apply: parenting first, then position, then rotation.
 */
using UnityEngine;

public class PoolSpawnInfo {
	public Vector3 position;
	public Quaternion rotation;
	public Transform transform;
	public bool hasPosition;
	public bool hasRotation;
	public bool parent;

	public PoolSpawnInfo(Vector3 position) {
		this.position = position;
		this.hasPosition = true;
	}

	public PoolSpawnInfo(Quaternion rotation) {
		this.rotation = rotation;
		this.hasRotation = true;
	}

	public PoolSpawnInfo(Vector3 position, Quaternion rotation) {
		this.position = position;
		this.hasPosition = true;

		this.rotation = rotation;
		this.hasRotation = true;
	}

	public PoolSpawnInfo(Transform transform) {
		this.transform = transform;
		// Position and rotation are copied from transform at construction, so later moves of
		// transform do not change the spawn.
		this.position = transform.position;
		this.hasPosition = true;

		this.rotation = transform.rotation;
		this.hasRotation = true;
	}

	public PoolSpawnInfo(Transform transform, bool parent) {
		// Only this constructor can set parent; when it is true, the spawned object becomes a
		// child of transform.
		this.transform = transform;
		this.parent = parent;
		this.position = transform.position;
		this.hasPosition = true;

		this.rotation = transform.rotation;
		this.hasRotation = true;
	}
}
