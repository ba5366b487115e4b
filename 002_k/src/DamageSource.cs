/*
 * Bit flags, so sources combine: Obstacle|Bullet is 5; no member is 0.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Flags]
public enum DamageSource { Obstacle = 1, Ground = 2, Bullet = 4, Timed = 8 }
