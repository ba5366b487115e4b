/*
 * Serializable bit flags, one bit each: Assassin|JumpObstacle is 24.
 */
using UnityEngine;

[System.Serializable]
[System.Flags] public enum Interactive
{
	None = 0,

	CoinsAlongTrack = 1 << 0,
	CoinsToJumpTo = 1 << 1,
	EnemyToShoot = 1 << 2,

	JumpObstacle = 1 << 3,

	Assassin = 1 << 4,
};
