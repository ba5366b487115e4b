/*
 * Three boss phases; Intro is 0, the default value.
 */
using UnityEngine;

public enum BossPhase { Intro, ChaseObstacle, StraightFire }
