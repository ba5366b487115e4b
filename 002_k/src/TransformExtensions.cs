/*
 * Adds down(), the negation of a transform's up vector.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static Vector3 down(this Transform transform)
	{
		return -transform.up;
	}
}
