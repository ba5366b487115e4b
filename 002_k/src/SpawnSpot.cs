using UnityEngine;

/// <summary>
/// A spot on or over a track part where something can be put.
/// </summary>
[System.Serializable]
public class SpawnSpot {
	public Vector2 position;
}
