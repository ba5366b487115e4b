/*
 * Coordinate axes; each lowercase and uppercase name shares 0, 1 or 2.
 */
using UnityEngine;

public enum Axis { x = 0, X = 0, y = 1, Y = 1, z = 2, Z = 2 }
